/*
 * Holds one barrier code with its SCTypeID, Code and Description, raising PropertyChanged after
 * each property is stored.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eBarrierCode : INotifyPropertyChanged
	{
		#region Private Members

		private int m_BarrierCodeID;
		private int m_SCTypeID;
		private string m_Code;
		private string m_Description;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Sends the name passed by the setter; each setter passes its own name as a string
		/// literal, so a renamed property needs its string renamed too.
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

		/// <summary>
		/// The only property marked PrimaryKey in this class.
		/// </summary>
		[PrimaryKey]
		public int BarrierCodeID
		{
			get
			{
				return m_BarrierCodeID;
			}
			set
			{
				m_BarrierCodeID = value;
				OnPropertyChanged("BarrierCodeID");
			}
		}

		public int SCTypeID
		{
			get
			{
				return m_SCTypeID;
			}
			set
			{
				m_SCTypeID = value;
				OnPropertyChanged("SCTypeID");
			}
		}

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
    #endregion

    #region eBarrierCode Method
    /// <summary>
    /// Code and Description start empty; BarrierCodeID and SCTypeID start at 0.
    /// </summary>
    public eBarrierCode()
    {
      this.Code = string.Empty;
      this.Description = string.Empty;
    }
    #endregion
  }
}
