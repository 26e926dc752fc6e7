/*
 * Holds a piece of content tied to a user ID and a page, plus the creating user's ID and the
 * creation time. Each setter stores its value and then raises PropertyChanged with its own
 * property name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eWebPageNotification
		: INotifyPropertyChanged
	{
		private int m_UserID;
		private string m_Page;
		private int m_CreatingUserID;
		private string m_Content;
		private DateTime? m_CreatedTime;

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// UserID and Page both carry the PrimaryKey attribute. On a new object Page is an empty
		/// string and UserID is 0.
		/// </summary>
		[PrimaryKey]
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

		[PrimaryKey]
		public string Page
		{
			get
			{
				return m_Page;
			}
			set
			{
				m_Page = value;
				OnPropertyChanged("Page");
			}
		}
		
		public int CreatingUserID
		{
			get
			{
				return m_CreatingUserID;
			}
			set
			{
				m_CreatingUserID = value;
				OnPropertyChanged("CreatingUserID");
			}
		}

		public string Content
		{
			get
			{
				return m_Content;
			}
			set
			{
				m_Content = value;
				OnPropertyChanged("Content");
			}
		}

		/// <summary>
		/// Not stamped by the constructor, so it stays null until a caller sets it.
		/// </summary>
		public DateTime? CreatedTime
		{
			get
			{
				return m_CreatedTime;
			}
			set
			{
				m_CreatedTime = value;
				OnPropertyChanged("CreatedTime");
			}
		}

		public eWebPageNotification()
		{
			this.Page = string.Empty;
			this.Content = string.Empty;
		}
	}
}
