/*
 * Holds one record: an ID, a user ID, a version string, a nullable time and two text fields. Each
 * setter raises PropertyChanged after storing its value, and only ErrorReportID is tagged
 * PrimaryKey.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eErrorReport: INotifyPropertyChanged
	{
		private int m_ErrorReportID; 
		private int m_UserID; 
		private string m_ProgramVersion; 
		private DateTime? m_Time; 
		private string m_Description; 
		private string m_Resolution; 

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public int ErrorReportID
		{
			get
			{
				return m_ErrorReportID;
			}
			set
			{
				m_ErrorReportID = value;
				OnPropertyChanged("ErrorReportID");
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
		/// <summary>
		/// Nullable and never filled in by this class, so a new instance has no time until a caller
		/// assigns one.
		/// </summary>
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
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
				OnPropertyChanged("Description");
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

		/// <summary>
		/// The three strings start empty rather than null. These assignments go through the setters
		/// and so call OnPropertyChanged, but no handler can be attached yet, so no event reaches
		/// anyone.
		/// </summary>
		public eErrorReport()
		{
			ProgramVersion = String.Empty;
			Description = String.Empty;
			Resolution = String.Empty;
		}
	}
}
