/*
 * Records one download run keyed by ItemDownloadRecordID, with optional start and end times, a
 * Downloader text and a Status text. Each setter stores its value and then raises PropertyChanged
 * under the property's name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eItemDownloadRecord : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_ItemDownloadRecordID;
		/// <summary>
		/// Both times start null; nothing here orders them or requires an EndTime when Status
		/// changes.
		/// </summary>
		private DateTime? m_StartTime;
		private DateTime? m_EndTime;
		private string m_Downloader;
		private string m_Status;

		#endregion

		#region Public Properties

		[PrimaryKeyAttribute]
		public int ItemDownloadRecordID {
			get { return m_ItemDownloadRecordID; }
			set { m_ItemDownloadRecordID = value; OnPropertyChanged("ItemDownloadRecordID"); }
		}
		
		public DateTime? StartTime {
			get { return m_StartTime; }
			set { m_StartTime = value; OnPropertyChanged("StartTime"); }
		}
		
		public DateTime? EndTime {
			get { return m_EndTime; }
			set { m_EndTime = value; OnPropertyChanged("EndTime"); }
		}
		
		public string Downloader {
			get { return m_Downloader; }
			set { m_Downloader = value; OnPropertyChanged("Downloader"); }
		}
		
		public string Status {
			get { return m_Status; }
			set { m_Status = value; OnPropertyChanged("Status"); }
		}

		#endregion
		/// <summary>
		/// Downloader and Status start empty rather than null; Status is free text with no allowed
		/// values checked here.
		/// </summary>
		public eItemDownloadRecord()
		{
			Downloader = string.Empty;
			Status = string.Empty;
		}
	}

}
