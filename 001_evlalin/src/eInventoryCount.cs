/*
 * Holds one inventory count keyed by InventoryCountID, tied to a WarehouseID and carrying optional
 * entry and completion times; each setter stores the value and then raises PropertyChanged with
 * the property name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eInventoryCount : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Handlers run after the backing field has been written, so they always see the new value.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_InventoryCountID;
		/// <summary>
		/// Both dates start null and nothing here orders them, so a CompletedDate earlier than
		/// EnterDate is accepted as given.
		/// </summary>
		private DateTime? m_EnterDate;
		private DateTime? m_CompletedDate;
		private int m_WarehouseID;

		#endregion

		#region Public Properties

		[PrimaryKeyAttribute]
		public int InventoryCountID {
			get { return m_InventoryCountID; }
			set { m_InventoryCountID = value; OnPropertyChanged("InventoryCountID"); }
		}
		
		public DateTime? EnterDate {
			get { return m_EnterDate; }
			set { m_EnterDate = value; OnPropertyChanged("EnterDate"); }
		}
		
		public DateTime? CompletedDate {
			get { return m_CompletedDate; }
			set { m_CompletedDate = value; OnPropertyChanged("CompletedDate"); }
		}
		
		public int WarehouseID {
			get { return m_WarehouseID; }
			set { m_WarehouseID = value; OnPropertyChanged("WarehouseID"); }
		}

		#endregion
	}

}
