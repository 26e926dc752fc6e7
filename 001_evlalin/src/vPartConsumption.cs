/*
 * Holds one part consumption record for a work order at a store, with the stock item, the action,
 * a quantity, a serial number, item and price details, the user and the category, as properties
 * that announce their changes. Each setter writes one private field and then calls
 * OnPropertyChanged with the property name, which raises PropertyChanged when a listener is
 * attached. No totals are derived and no values are checked.
 */
using System;

namespace evlalin
{
    public class vPartConsumption : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// event that we can connect to if we want to be notified when something changes
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // creates the event invocator
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null check makes assignments harmless when no handler has subscribed to
            // PropertyChanged.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

		/// <summary>
		/// The int fields start at 0 and the strings at null. A record that has not been filled in
		/// reports WorkOrderID 0.
		/// </summary>
		private int m_WorkOrderID;
		private int m_StoreID;
		private string m_StoreName;
		private DateTime? m_CreatedTimeLocal;
		private string m_Status;
		private int m_StockItemID;
		private string m_ActionType;
		/// <summary>
		/// Quantity is a plain int with no range check, so 0 and negative values are stored as
		/// given.
		/// </summary>
		private int m_Quantity;
		private string m_SerialNumber;
		private int m_UserID;
		private string m_ItemName;
		private string m_PartNumber;
		/// <summary>
		/// UnitPrice is a per-unit decimal. It is not multiplied by Quantity here; a caller needing
		/// a total must compute it, for example 3 × 12.50 = 37.50.
		/// </summary>
		private decimal m_UnitPrice;
		private string m_UserName;
		/// <summary>
		/// Consumable starts false. It is a separate flag from SerialNumber, and no rule ties the
		/// two together.
		/// </summary>
		private bool m_Consumable;
		private int m_CategoryID;

		public int WorkOrderID
		{
			get { return m_WorkOrderID; }
            set
            {
                m_WorkOrderID = value;
                OnPropertyChanged("WorkOrderID");
            }
		}

		public int StoreID
		{
			get { return m_StoreID; }
            set
            {
                m_StoreID = value;
                OnPropertyChanged("StoreID");
            }
		}

		public string StoreName
		{
			get { return m_StoreName; }
            set
            {
                m_StoreName = value;
                OnPropertyChanged("StoreName");
            }
		}

		public DateTime? CreatedTimeLocal
		{
			get { return m_CreatedTimeLocal; }
            set
            {
                m_CreatedTimeLocal = value;
                OnPropertyChanged("CreatedTimeLocal");
            }
		}

		public string Status
		{
			get { return m_Status; }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
		}

		public int StockItemID
		{
			get { return m_StockItemID; }
            set
            {
                m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
		}

		public string ActionType
		{
			get { return m_ActionType; }
            set
            {
                m_ActionType = value;
                OnPropertyChanged("ActionType");
            }
		}

		/// <summary>
		/// As in every setter here, the value is stored before the event is raised, so handlers see
		/// the new Quantity.
		/// </summary>
		public int Quantity
		{
			get { return m_Quantity; }
            set
            {
                m_Quantity = value;
                OnPropertyChanged("Quantity");
            }
		}

		public string SerialNumber
		{
			get { return m_SerialNumber; }
            set
            {
                m_SerialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
		}

		public int UserID
		{
			get { return m_UserID; }
            set
            {
                m_UserID = value;
                OnPropertyChanged("UserID");
            }
		}

		public string ItemName
		{
			get { return m_ItemName; }
            set
            {
                m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
		}

		public string PartNumber
		{
			get { return m_PartNumber; }
            set
            {
                m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
		}

		public decimal UnitPrice
		{
			get { return m_UnitPrice; }
            set
            {
                m_UnitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
		}

		public string UserName
		{
			get { return m_UserName; }
            set
            {
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
		}

		public bool Consumable
		{
			get { return m_Consumable; }
            set
            {
                m_Consumable = value;
                OnPropertyChanged("Consumable");
            }
		}

		/// <summary>
		/// CategoryID is the last property and follows the same pattern: it stores the value, then
		/// notifies with "CategoryID".
		/// </summary>
		public int CategoryID
		{
			get { return m_CategoryID; }
            set
            {
                m_CategoryID = value;
                OnPropertyChanged("CategoryID");
            }
		}


	}
}
