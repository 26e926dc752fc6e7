/*
 * Holds one bug report: who filed it, the program version, when, short and long descriptions,
 * type, severity and resolution. Each setter stores the value and then raises PropertyChanged with
 * the property's own name. Type and Severity are plain strings here, so any text is accepted.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eBugReport : INotifyPropertyChanged
	{
		#region Private Members

		private int m_BugReportID;
		private int m_UserID;
		/// <summary>
		/// Stored as free text, not as a Version object.
		/// </summary>
		private string m_ProgramVersion;
		/// <summary>
		/// Nullable and starts null until a report time is assigned.
		/// </summary>
		private DateTime? m_Time;
		private string m_ShortDescription;
		private string m_Type;
		private string m_Severity;
		private string m_LongDescription;
		/// <summary>
		/// Starts empty, so a report with no resolution assigned reads as an empty string rather
		/// than null.
		/// </summary>
		private string m_Resolution;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// No event is raised when no handler is attached.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Public Accessors

		[PrimaryKey]
		public int BugReportID
		{
			get
			{
				return m_BugReportID;
			}
			set
			{
				m_BugReportID = value;
				OnPropertyChanged("BugReportID");
			}
		}

		public int UserID
		{
			get
			{
				return m_UserID;
			}
			set
			{
				m_UserID = value;
				OnPropertyChanged("UserID");
			}
		}

		public string ProgramVersion
		{
			get
			{
				return m_ProgramVersion;
			}
			set
			{
				m_ProgramVersion = value;
				OnPropertyChanged("ProgramVersion");
			}
		}

		public DateTime? Time
		{
			get
			{
				return m_Time;
			}
			set
			{
				m_Time = value;
				OnPropertyChanged("Time");
			}
		}

		public string ShortDescription
		{
			get
			{
				return m_ShortDescription;
			}
			set
			{
				m_ShortDescription = value;
				OnPropertyChanged("ShortDescription");
			}
		}

		public string Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
				OnPropertyChanged("Type");
			}
		}

		public string Severity
		{
			get
			{
				return m_Severity;
			}
			set
			{
				m_Severity = value;
				OnPropertyChanged("Severity");
			}
		}

		public string LongDescription
		{
			get
			{
				return m_LongDescription;
			}
			set
			{
				m_LongDescription = value;
				OnPropertyChanged("LongDescription");
			}
		}

		public string Resolution
		{
			get
			{
				return m_Resolution;
			}
			set
			{
				m_Resolution = value;
				OnPropertyChanged("Resolution");
			}
		}
		#endregion

		#region eBugReport Method
		/// <summary>
		/// Sets all six string properties to empty; BugReportID and UserID start at 0 and Time at
		/// null.
		/// </summary>
		public eBugReport()
		{
			this.ProgramVersion = string.Empty;
			this.ShortDescription = string.Empty;
			this.Type = string.Empty;
			this.Severity = string.Empty;
			this.LongDescription = string.Empty;
			this.Resolution = string.Empty;
		}
		#endregion
	}
}
