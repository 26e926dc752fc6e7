/*
 * Holds a Format string for a user ID, page type and page descriptor, the three properties marked
 * PrimaryKey; each setter raises PropertyChanged.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eTechnicianPageInfo : INotifyPropertyChanged
	{
		/// <summary>
		/// All three strings, including the two key strings, start empty, so an unset key reads as
		/// empty rather than null.
		/// </summary>
		public eTechnicianPageInfo()
		{
			PageType = string.Empty;
			PageDescriptor = string.Empty;
			Format = string.Empty;
		}
		
		private int m_UserID;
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
		
		private string m_PageType;
		[PrimaryKey]
		public string PageType
		{
			get
			{
				return m_PageType;
			}
			set
			{
				m_PageType = value;
				OnPropertyChanged("PageType");
			}
		}
		
		private string m_PageDescriptor;
		[PrimaryKey]
		public string PageDescriptor
		{
			get
			{
				return m_PageDescriptor;
			}
			set
			{
				m_PageDescriptor = value;
				OnPropertyChanged("PageDescriptor");
			}
		}
		
		/// <summary>
		/// Free text with no format check; a new instance carries an empty value.
		/// </summary>
		private string m_Format;
		public string Format
		{
			get
			{
				return m_Format;
			}
			set
			{
				m_Format = value;
				OnPropertyChanged("Format");
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != (null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
	}
}
