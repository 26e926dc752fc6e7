/*
 * Links a user ID to a warehouse ID, both marked PrimaryKey; with no constructor, a new instance
 * has both IDs at 0.
 */
using System.ComponentModel;

namespace evlalin
{
	#region eTechWarehouse Class
	
	public class eTechWarehouse : INotifyPropertyChanged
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
		
		private int m_WarehouseID;
		[PrimaryKey]
		public int WarehouseID
		{
			get
			{
				return m_WarehouseID;
			}
			set
			{
				m_WarehouseID = value;
				OnPropertyChanged("WarehouseID");
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Virtual, so a derived class can change how notifications are raised; both setters route
		/// through it.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != (null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
	}
	
	#endregion
}
