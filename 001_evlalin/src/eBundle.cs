/*
 * Holds one bundle: its ID, a UserID, a name and a BundleCategoryID, raising PropertyChanged after
 * each assignment.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eBundle : INotifyPropertyChanged
	{
		#region Private Members

		private int m_BundleID;
		private int m_UserID;
		private string m_BundleName;
		/// <summary>
		/// An int matching the type of eBundleCategory's key; a new bundle holds 0 here until a
		/// category is set.
		/// </summary>
		private int m_BundleCategoryID;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Skips raising when no handler is attached.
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
		public int BundleID
		{
			get
			{
				return m_BundleID;
			}
			set
			{
				m_BundleID = value;
				OnPropertyChanged("BundleID");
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

		public string BundleName
		{
			get
			{
				return m_BundleName;
			}
			set
			{
				m_BundleName = value;
				OnPropertyChanged("BundleName");
			}
		}

		public int BundleCategoryID
		{
			get
			{
				return m_BundleCategoryID;
			}
			set
			{
				m_BundleCategoryID = value;
				OnPropertyChanged("BundleCategoryID");
			}
		}
		#endregion

		#region eBundle Method
		/// <summary>
		/// BundleName starts empty; all three IDs start at 0.
		/// </summary>
		public eBundle()
		{
			this.BundleName = string.Empty;
		}
		#endregion
	}
}
