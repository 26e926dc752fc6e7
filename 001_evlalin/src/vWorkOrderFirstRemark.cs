/*
 * Holds a single remark on a work order: its author, times, text and type, an attached file's name
 * and hash, a close line number and several flags. WorkOrderRemarkID is the only property here
 * marked with the PrimaryKey attribute. Each setter stores the value and then raises
 * PropertyChanged with the property's name, and nothing is validated.
 */
using System;
using System.ComponentModel;
using System.Data.Common;

/* BEGIN Using Clauses For Custom And Other Types */
using evlalin;
/* END Using Clauses For Custom And Other Types */

namespace evlalin
{
	public class vWorkOrderFirstRemark : INotifyPropertyChanged
	{
		/* BEGIN Member Variables */
		private int m_WorkOrderRemarkID;
		private int m_WorkOrderID;
		private int m_UserID;
		private string m_UserName;
		/// <summary>
		/// Time and TimeLocal are independent nullable values, and setting one leaves the other
		/// untouched.
		/// </summary>
		private DateTime? m_Time;
		private DateTime? m_TimeLocal;
		private string m_Content;
		private string m_RemarkType;
		/// <summary>
		/// ManagerReviewRequested, IsImportant and Tagged default to false on a new remark.
		/// </summary>
		private bool m_ManagerReviewRequested;
		/// <summary>
		/// FileName and FileHash are stored separately. This class neither computes the hash nor
		/// checks it against any file.
		/// </summary>
		private string m_FileName;
		/// <summary>
		/// CloseLineNumber is an int and reads 0 when it was never set.
		/// </summary>
		private int m_CloseLineNumber;
		private bool m_IsImportant;
		private bool m_Tagged;
		private string m_FileHash;
		/* END Member Variables */

		/* BEGIN Property Change Handler */
		public event PropertyChangedEventHandler PropertyChanged = null;
		/// <summary>
		/// Callers must supply the property name. With no subscribers the event is null and the
		/// check skips the call.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/* END Property Change Handler */

		/* BEGIN Properties */
		[PrimaryKey()]
		public int WorkOrderRemarkID
		{
			get
			{
				return this.m_WorkOrderRemarkID;
			}
			set
			{
				// The field is written before the notification, so a handler that reads
				// WorkOrderRemarkID sees the new key.
				this.m_WorkOrderRemarkID = value;
				this.OnPropertyChanged("WorkOrderRemarkID");
			}
		}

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

		public int UserID
		{
			get
			{
				return this.m_UserID;
			}
			set
			{
				this.m_UserID = value;
				this.OnPropertyChanged("UserID");
			}
		}

		public string UserName
		{
			get
			{
				return this.m_UserName;
			}
			set
			{
				this.m_UserName = value;
				this.OnPropertyChanged("UserName");
			}
		}

		public DateTime? Time
		{
			get
			{
				return this.m_Time;
			}
			set
			{
				this.m_Time = value;
				this.OnPropertyChanged("Time");
			}
		}

		public DateTime? TimeLocal
		{
			get
			{
				return this.m_TimeLocal;
			}
			set
			{
				this.m_TimeLocal = value;
				this.OnPropertyChanged("TimeLocal");
			}
		}

		public string Content
		{
			get
			{
				return this.m_Content;
			}
			set
			{
				this.m_Content = value;
				this.OnPropertyChanged("Content");
			}
		}

		public string RemarkType
		{
			get
			{
				return this.m_RemarkType;
			}
			set
			{
				this.m_RemarkType = value;
				this.OnPropertyChanged("RemarkType");
			}
		}

		public bool ManagerReviewRequested
		{
			get
			{
				return this.m_ManagerReviewRequested;
			}
			set
			{
				this.m_ManagerReviewRequested = value;
				this.OnPropertyChanged("ManagerReviewRequested");
			}
		}

		public string FileName
		{
			get
			{
				return this.m_FileName;
			}
			set
			{
				this.m_FileName = value;
				this.OnPropertyChanged("FileName");
			}
		}

		public int CloseLineNumber
		{
			get
			{
				return this.m_CloseLineNumber;
			}
			set
			{
				this.m_CloseLineNumber = value;
				this.OnPropertyChanged("CloseLineNumber");
			}
		}

		public bool IsImportant
		{
			get
			{
				return this.m_IsImportant;
			}
			set
			{
				this.m_IsImportant = value;
				this.OnPropertyChanged("IsImportant");
			}
		}

		public bool Tagged
		{
			get
			{
				return this.m_Tagged;
			}
			set
			{
				this.m_Tagged = value;
				this.OnPropertyChanged("Tagged");
			}
		}

		public string FileHash
		{
			get
			{
				return this.m_FileHash;
			}
			set
			{
				this.m_FileHash = value;
				// The literal name must match the property name exactly, as in every other setter,
				// or listeners will not match it.
				this.OnPropertyChanged("FileHash");
			}
		}

		/* END Properties */

		/* BEGIN Object Constructor */
		public vWorkOrderFirstRemark()
		{
		}
		/* END Object Constructor */
	} // end of vWorkOrderFirstRemark

} // end of evlalin
