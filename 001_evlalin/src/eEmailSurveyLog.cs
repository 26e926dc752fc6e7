/*
 * Keeps an ID, an email string, a nullable send time and a user ID. Each setter raises
 * PropertyChanged with its property's name right after storing the value.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eEmailSurveyLog: INotifyPropertyChanged
	{
		private int m_WorkOrderID; 
		private string m_Email; 
		private DateTime? m_SendTime; 
		private int m_SendingUserID; 

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public int WorkOrderID
		{
			get
			{
				return m_WorkOrderID;
			}
			set
			{
				m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
			}
		}
		/// <summary>
		/// Tagged PrimaryKey like WorkOrderID but typed as a string. Nothing stops a caller from
		/// setting it back to null after the constructor gives it an empty string.
		/// </summary>
		[PrimaryKey()]
		public string Email
		{
			get
			{
				return m_Email;
			}
			set
			{
				m_Email = value;
				OnPropertyChanged("Email");
			}
		}
		/// <summary>
		/// Nullable, so a new instance has no send time until one is assigned.
		/// </summary>
		public DateTime? SendTime
		{
			get
			{
				return m_SendTime;
			}
			set
			{
				m_SendTime = value;
				OnPropertyChanged("SendTime");
			}
		}
		public int SendingUserID
		{
			get
			{
				return m_SendingUserID;
			}
			set
			{
				m_SendingUserID = value;
				OnPropertyChanged("SendingUserID");
			}
		}

		public eEmailSurveyLog()
		{
			Email = String.Empty;
		}
	}
}
