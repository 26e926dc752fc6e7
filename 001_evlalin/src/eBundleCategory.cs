/*
 * Holds one bundle category: an ID, a name, a UserID, an OriginalBundleCategoryID and a sort
 * position, raising PropertyChanged after every assignment.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eBundleCategory : INotifyPropertyChanged
	{
		#region Private Members

		private int m_BundleCategoryID;
		private string m_CategoryName;
		private int m_UserID;
		/// <summary>
		/// A separate int from BundleCategoryID; setting one never changes the other, and it starts
		/// at 0.
		/// </summary>
		private int m_OriginalBundleCategoryID;
		/// <summary>
		/// An int with no uniqueness or range check here, so two categories can share a value.
		/// </summary>
		private int m_CategorySortOrder;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Does nothing when no handler is subscribed.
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

		public string CategoryName
		{
			get
			{
				return m_CategoryName;
			}
			set
			{
				m_CategoryName = value;
				OnPropertyChanged("CategoryName");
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

		public int OriginalBundleCategoryID
		{
			get
			{
				return m_OriginalBundleCategoryID;
			}
			set
			{
				m_OriginalBundleCategoryID = value;
				OnPropertyChanged("OriginalBundleCategoryID");
			}
		}

		public int CategorySortOrder
		{
			get
			{
				return m_CategorySortOrder;
			}
			set
			{
				m_CategorySortOrder = value;
				OnPropertyChanged("CategorySortOrder");
			}
		}
		#endregion

		#region eBundleCategory Method
		/// <summary>
		/// Only CategoryName is set, to an empty string; the four int properties start at 0.
		/// </summary>
		public eBundleCategory()
		{
			this.CategoryName = string.Empty;
		}
		#endregion
	}
}
