/*
 * Holds one numbered exception entry. ErrorReportID and ExceptionNumber are both tagged
 * PrimaryKey, and four strings carry a type, a short message, a long message and a stack trace.
 * Each setter raises PropertyChanged with its property's name after storing the value.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eErrorReportException: INotifyPropertyChanged
	{
		private int m_ErrorReportID; 
		private int m_ExceptionNumber; 
		private string m_Type; 
		private string m_Message; 
		private string m_MessageLong; 
		private string m_StackTrace; 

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
		[PrimaryKey()]
		public int ExceptionNumber
		{
			get
			{
				return m_ExceptionNumber;
			}
			set
			{
				m_ExceptionNumber = value;
				OnPropertyChanged("ExceptionNumber");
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
		public string Message
		{
			get
			{
				return m_Message;
			}
			set
			{
				m_Message = value;
				OnPropertyChanged("Message");
			}
		}
		public string MessageLong
		{
			get
			{
				return m_MessageLong;
			}
			set
			{
				m_MessageLong = value;
				OnPropertyChanged("MessageLong");
			}
		}
		/// <summary>
		/// A plain stored string. The class derives only from object and fills nothing from a live
		/// exception, so it holds exactly what the caller assigns.
		/// </summary>
		public string StackTrace
		{
			get
			{
				return m_StackTrace;
			}
			set
			{
				m_StackTrace = value;
				OnPropertyChanged("StackTrace");
			}
		}

		/// <summary>
		/// All four strings start empty, so reading one before it is assigned gives "" rather than
		/// null. Both key numbers start at 0.
		/// </summary>
		public eErrorReportException()
		{
			Type = String.Empty;
			Message = String.Empty;
			MessageLong = String.Empty;
			StackTrace = String.Empty;
		}
	}
}
