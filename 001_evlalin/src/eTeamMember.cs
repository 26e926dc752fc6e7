/*
 * Pairs a team ID with a user ID, both marked PrimaryKey, and reports each assignment through
 * PropertyChanged.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eTeamMember : INotifyPropertyChanged
	{
		private int m_TeamID;
		[PrimaryKey]
		public int TeamID
		{
			get
			{
				return m_TeamID;
			}
			set
			{
				m_TeamID = value;
				OnPropertyChanged("TeamID");
			}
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
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises only when a handler is attached; the setters call it on every assignment, even
		/// when the new value equals the old one.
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
