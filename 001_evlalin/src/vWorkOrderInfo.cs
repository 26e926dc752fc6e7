using System;
using System.ComponentModel;
using System.Data.Common;

/* BEGIN Using Clauses For Custom And Other Types */
using evlalin;
/* END Using Clauses For Custom And Other Types */

namespace evlalin
{
	/// <summary>
	/// A short work-order summary with one item id and name. WorkOrderID is the member marked as
	/// the key. Each setter stores its value and then raises PropertyChanged.
	/// </summary>
	public class vWorkOrderInfo : INotifyPropertyChanged
	{
		/* BEGIN Member Variables */
		private int m_WorkOrderID;
		private int m_StoreID;
		private DateTime? m_CreatedTimeLocal;
		private string m_Status;
		private string m_ProblemDescription;
		/// <summary>
		/// ItemID reads 0 and ItemName null until they are set.
		/// </summary>
		private int m_ItemID;
		private string m_ItemName;
		/* END Member Variables */

		/* BEGIN Property Change Handler */
		public event PropertyChangedEventHandler PropertyChanged = null;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// With no subscribers the event is null and nothing is raised.
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/* END Property Change Handler */

		/* BEGIN Properties */
		[PrimaryKey()]
		public int WorkOrderID
		{
			get
			{
				return this.m_WorkOrderID;
			}
			set
			{
				this.m_WorkOrderID = value;
				this.OnPropertyChanged("WorkOrderID");
			}
		}

		public int StoreID
		{
			get
			{
				return this.m_StoreID;
			}
			set
			{
				this.m_StoreID = value;
				this.OnPropertyChanged("StoreID");
			}
		}

		public DateTime? CreatedTimeLocal
		{
			get
			{
				return this.m_CreatedTimeLocal;
			}
			set
			{
				this.m_CreatedTimeLocal = value;
				this.OnPropertyChanged("CreatedTimeLocal");
			}
		}

		public string Status
		{
			get
			{
				return this.m_Status;
			}
			set
			{
				this.m_Status = value;
				this.OnPropertyChanged("Status");
			}
		}

		public string ProblemDescription
		{
			get
			{
				return this.m_ProblemDescription;
			}
			set
			{
				this.m_ProblemDescription = value;
				this.OnPropertyChanged("ProblemDescription");
			}
		}

		public int ItemID
		{
			get
			{
				return this.m_ItemID;
			}
			set
			{
				this.m_ItemID = value;
				this.OnPropertyChanged("ItemID");
			}
		}

		public string ItemName
		{
			get
			{
				return this.m_ItemName;
			}
			set
			{
				this.m_ItemName = value;
				this.OnPropertyChanged("ItemName");
			}
		}

		/* END Properties */

		/* BEGIN Object Constructor */
		public vWorkOrderInfo()
		{
		}
		/* END Object Constructor */
	} // end of vWorkOrderInfo

} // end of evlalin
