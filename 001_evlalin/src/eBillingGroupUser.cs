/*
 * Links one user to one billing group by their two IDs, raising PropertyChanged when either is
 * set.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eBillingGroupUser : INotifyPropertyChanged
	{
		#region Private Members

		private int m_BillingGroupID;
		private int m_UserID;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// A no-op when nothing is subscribed.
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
		/// BillingGroupID and UserID both carry PrimaryKey; the class has no other fields.
		/// </summary>
		[PrimaryKey]
		public int BillingGroupID
		{
			get
			{
				return m_BillingGroupID;
			}
			set
			{
				m_BillingGroupID = value;
				OnPropertyChanged("BillingGroupID");
			}
		}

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
		#endregion

		#region eBillingGroupUser Method
		/// <summary>
		/// Sets nothing; both IDs start at 0.
		/// </summary>
		public eBillingGroupUser()
		{
		}
		#endregion
	}
}
