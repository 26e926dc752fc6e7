/*
 * Holds one customer-specific price for an item, with CustomerID and ItemID both tagged
 * PrimaryKey, as a bindable record whose setters store the value and raise PropertyChanged. The
 * constructor sets nothing, so a new object has both ids and both amounts at zero.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eCustomerPrice : INotifyPropertyChanged
    {
	
		private int m_CustomerID;
		[PrimaryKey()]
		public int CustomerID
		{
			 get { return m_CustomerID; }
			 set
			 {
					 m_CustomerID = value;
					 OnPropertyChanged("CustomerID");
			 }
		}
	
		private int m_ItemID;
		[PrimaryKey()]
		public int ItemID
		{
			 get { return m_ItemID; }
			 set
			 {
					 m_ItemID = value;
					 OnPropertyChanged("ItemID");
			 }
		}
	
		/// <summary>
		/// Kept apart from UnitPrice; no rule in this class links the two, so each must be set on
		/// its own.
		/// </summary>
		private decimal m_UnitCostUSD;
		public decimal UnitCostUSD
		{
			 get { return m_UnitCostUSD; }
			 set
			 {
					 m_UnitCostUSD = value;
					 OnPropertyChanged("UnitCostUSD");
			 }
		}
	
		private decimal m_UnitPrice;
		public decimal UnitPrice
		{
			 get { return m_UnitPrice; }
			 set
			 {
					 m_UnitPrice = value;
					 OnPropertyChanged("UnitPrice");
			 }
		}
	
	
		public eCustomerPrice()
		{
		}
	
		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			 if (PropertyChanged != null)
			 {
					 PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			 }
		}
	}
}
