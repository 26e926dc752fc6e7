/*
 * Pairs two integer IDs, both tagged PrimaryKey, and raises PropertyChanged with the property's
 * name after each assignment.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eEmailSetupDetail: INotifyPropertyChanged
	{
		private int m_EmailGroupID; 
		private int m_UserID; 

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public int EmailGroupID
		{
			get
			{
				return m_EmailGroupID;
			}
			set
			{
				m_EmailGroupID = value;
				OnPropertyChanged("EmailGroupID");
			}
		}
		[PrimaryKey()]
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

		/// <summary>
		/// Sets nothing, so a new instance holds 0 in both IDs until a caller assigns them.
		/// </summary>
		public eEmailSetupDetail()
		{
		}
	}
}
