/*
 * Links one ItemID, marked with PrimaryKeyAttribute, to a NetsuiteID string, along with the
 * creating user and an optional creation time. Each setter stores its value and then raises
 * PropertyChanged with the property name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eItemToNetsuiteContractMapping : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_ItemID;
		private string m_NetsuiteID;
		private int m_CreatingUserID;
		private DateTime? m_CreatedTime;

		#endregion

		#region Public Properties

		[PrimaryKeyAttribute]
		public int ItemID {
			get { return m_ItemID; }
			set { m_ItemID = value; OnPropertyChanged("ItemID"); }
		}
		
		/// <summary>
		/// NetsuiteID is kept as a string with no format check, and it starts empty.
		/// </summary>
		public string NetsuiteID {
			get { return m_NetsuiteID; }
			set { m_NetsuiteID = value; OnPropertyChanged("NetsuiteID"); }
		}
		
		public int CreatingUserID {
			get { return m_CreatingUserID; }
			set { m_CreatingUserID = value; OnPropertyChanged("CreatingUserID"); }
		}
		
		/// <summary>
		/// CreatedTime is not filled in automatically; it stays null until a caller sets it.
		/// </summary>
		public DateTime? CreatedTime {
			get { return m_CreatedTime; }
			set { m_CreatedTime = value; OnPropertyChanged("CreatedTime"); }
		}

		#endregion
		public eItemToNetsuiteContractMapping()
		{
			NetsuiteID = string.Empty;
		}
	}

}
