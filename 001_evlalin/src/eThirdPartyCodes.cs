/*
 * Holds one code entry per integer ID: a third-party name, code type, code, description and an
 * alternate-names string, with each setter raising PropertyChanged.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eThirdPartyCodes : INotifyPropertyChanged
	{
		/// <summary>
		/// All five strings start empty; ThirdPartyCodeID keeps 0 until set.
		/// </summary>
		public eThirdPartyCodes()
		{
			ThirdPartyName = string.Empty;
			CodeType = string.Empty;
			Code = string.Empty;
			CodeDesc = string.Empty;
			AlternateNames = string.Empty;
		}
		
		private int m_ThirdPartyCodeID;
		[PrimaryKey]
		public int ThirdPartyCodeID
		{
			get
			{
				return m_ThirdPartyCodeID;
			}
			set
			{
				m_ThirdPartyCodeID = value;
				OnPropertyChanged("ThirdPartyCodeID");
			}
		}
		
		private string m_ThirdPartyName;
		public string ThirdPartyName
		{
			get
			{
				return m_ThirdPartyName;
			}
			set
			{
				m_ThirdPartyName = value;
				OnPropertyChanged("ThirdPartyName");
			}
		}
		
		/// <summary>
		/// Only ThirdPartyCodeID is marked PrimaryKey, so nothing here stops two entries from
		/// sharing the same name, type and code.
		/// </summary>
		private string m_CodeType;
		public string CodeType
		{
			get
			{
				return m_CodeType;
			}
			set
			{
				m_CodeType = value;
				OnPropertyChanged("CodeType");
			}
		}
		
		private string m_Code;
		public string Code
		{
			get
			{
				return m_Code;
			}
			set
			{
				m_Code = value;
				OnPropertyChanged("Code");
			}
		}
		
		private string m_CodeDesc;
		public string CodeDesc
		{
			get
			{
				return m_CodeDesc;
			}
			set
			{
				m_CodeDesc = value;
				OnPropertyChanged("CodeDesc");
			}
		}
		
		/// <summary>
		/// One string holds all alternate names; this class defines no separator or splitting.
		/// </summary>
		private string m_AlternateNames;
		public string AlternateNames
		{
			get
			{
				return m_AlternateNames;
			}
			set
			{
				m_AlternateNames = value;
				OnPropertyChanged("AlternateNames");
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Setters call this after storing, so a handler reading the property sees the new value.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != (null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
	}
}
