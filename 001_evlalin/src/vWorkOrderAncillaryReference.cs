using System;
using System.ComponentModel;
using System.Data.Common;

/* BEGIN Using Clauses For Custom And Other Types */
using evlalin;
/* END Using Clauses For Custom And Other Types */

namespace evlalin
{
	/// <summary>
	/// One named reference value attached to a work order. It carries no key attribute and computes
	/// nothing; each setter stores its value and raises PropertyChanged.
	/// </summary>
	public class vWorkOrderAncillaryReference : INotifyPropertyChanged
	{
		/* BEGIN Member Variables */
		private int m_WorkOrderID;
		private string m_Name;
		private string m_Description;
		private string m_AncillaryReference;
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

		public string Name
		{
			get
			{
				return this.m_Name;
			}
			set
			{
				this.m_Name = value;
				this.OnPropertyChanged("Name");
			}
		}

		public string Description
		{
			get
			{
				return this.m_Description;
			}
			set
			{
				this.m_Description = value;
				this.OnPropertyChanged("Description");
			}
		}

		public string AncillaryReference
		{
			get
			{
				return this.m_AncillaryReference;
			}
			set
			{
				this.m_AncillaryReference = value;
				this.OnPropertyChanged("AncillaryReference");
			}
		}

		/* END Properties */

		/* BEGIN Object Constructor */
		public vWorkOrderAncillaryReference()
		{
		}
		/* END Object Constructor */
	} // end of vWorkOrderAncillaryReference

} // end of evlalin
