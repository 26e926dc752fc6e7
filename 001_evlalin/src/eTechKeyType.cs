/*
 * Links a user ID to a key type ID, both marked PrimaryKey, and raises PropertyChanged on each
 * assignment.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eTechKeyType : INotifyPropertyChanged
	{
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
		
		private int m_KeyTypeID;
		[PrimaryKey]
		public int KeyTypeID
		{
			get
			{
				return m_KeyTypeID;
			}
			set
			{
				m_KeyTypeID = value;
				OnPropertyChanged("KeyTypeID");
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// With no handler attached the call does nothing, so a setter then only stores the
			// value.
			if (PropertyChanged != (null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
