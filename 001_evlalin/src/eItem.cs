/*
 * Holds one catalogue item keyed by ItemID: name, short name, part number, source, manufacturer,
 * status and type text; decimal prices and costs; warranty, tax code, eco fee and supplier IDs;
 * creation, cost update and promotion expiry times; and two flags. Each property setter writes its
 * backing field first and then raises PropertyChanged with a literal name string, so handlers
 * always read the new value. The constructor fills every string property with an empty string,
 * leaving numbers at zero, flags false and dates null. No setter validates or compares values, so
 * repeated assignments each raise the event.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eItem : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// With no handler attached the check skips raising, and the event arguments are created
		/// only when there is a listener.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_ItemID;
		private string m_ItemName;
		private string m_ItemShortName;
		private string m_PartNumber;
		private string m_Source;
		private string m_Manufacturer;
		private string m_Status;
		/// <summary>
		/// Prices and costs use decimal, so a value such as 19.99 is held exactly rather than as a
		/// binary fraction.
		/// </summary>
		private decimal m_UnitPrice;
		/// <summary>
		/// UnitCostUSD and UnitCostCAD are separate stored values; nothing here converts one into
		/// the other, so changing one leaves the other as it was.
		/// </summary>
		private decimal m_UnitCostUSD;
		private int m_Warranty;
		private int m_TaxCodeID;
		private int m_EcoFeeID;
		private DateTime? m_CreatedTime;
		private DateTime? m_CostLastUpdate;
		/// <summary>
		/// PromoCost and PromoExpiry are independent fields: a PromoExpiry in the past does not
		/// clear PromoCost, and a null PromoExpiry is accepted.
		/// </summary>
		private decimal m_PromoCost;
		private DateTime? m_PromoExpiry;
		private decimal m_UnitCostCAD;
		private decimal m_MSRP;
		private bool m_IsVariableCost;
		private int m_SupplierID;
		private string m_ItemType;
		private bool m_Serialized;

		#endregion

		#region Public Properties

		[PrimaryKeyAttribute]
		public int ItemID {
			get { return m_ItemID; }
			// The name passed to OnPropertyChanged is a literal string, so renaming a property
			// also needs this string changed or listeners keep watching the old name.
			set { m_ItemID = value; OnPropertyChanged("ItemID"); }
		}
		
		public string ItemName {
			get { return m_ItemName; }
			set { m_ItemName = value; OnPropertyChanged("ItemName"); }
		}
		
		public string ItemShortName {
			get { return m_ItemShortName; }
			set { m_ItemShortName = value; OnPropertyChanged("ItemShortName"); }
		}
		
		public string PartNumber {
			get { return m_PartNumber; }
			set { m_PartNumber = value; OnPropertyChanged("PartNumber"); }
		}
		
		public string Source {
			get { return m_Source; }
			set { m_Source = value; OnPropertyChanged("Source"); }
		}
		
		public string Manufacturer {
			get { return m_Manufacturer; }
			set { m_Manufacturer = value; OnPropertyChanged("Manufacturer"); }
		}
		
		public string Status {
			get { return m_Status; }
			set { m_Status = value; OnPropertyChanged("Status"); }
		}
		
		public decimal UnitPrice {
			get { return m_UnitPrice; }
			set { m_UnitPrice = value; OnPropertyChanged("UnitPrice"); }
		}
		
		public decimal UnitCostUSD {
			get { return m_UnitCostUSD; }
			set { m_UnitCostUSD = value; OnPropertyChanged("UnitCostUSD"); }
		}
		
		public int Warranty {
			get { return m_Warranty; }
			set { m_Warranty = value; OnPropertyChanged("Warranty"); }
		}
		
		public int TaxCodeID {
			get { return m_TaxCodeID; }
			set { m_TaxCodeID = value; OnPropertyChanged("TaxCodeID"); }
		}
		
		public int EcoFeeID {
			get { return m_EcoFeeID; }
			set { m_EcoFeeID = value; OnPropertyChanged("EcoFeeID"); }
		}
		
		public DateTime? CreatedTime {
			get { return m_CreatedTime; }
			set { m_CreatedTime = value; OnPropertyChanged("CreatedTime"); }
		}
		
		public DateTime? CostLastUpdate {
			get { return m_CostLastUpdate; }
			set { m_CostLastUpdate = value; OnPropertyChanged("CostLastUpdate"); }
		}
		
		public decimal PromoCost {
			get { return m_PromoCost; }
			set { m_PromoCost = value; OnPropertyChanged("PromoCost"); }
		}
		
		public DateTime? PromoExpiry {
			get { return m_PromoExpiry; }
			set { m_PromoExpiry = value; OnPropertyChanged("PromoExpiry"); }
		}
		
		public decimal UnitCostCAD {
			get { return m_UnitCostCAD; }
			set { m_UnitCostCAD = value; OnPropertyChanged("UnitCostCAD"); }
		}
		
		public decimal MSRP {
			get { return m_MSRP; }
			set { m_MSRP = value; OnPropertyChanged("MSRP"); }
		}
		
		public bool IsVariableCost {
			get { return m_IsVariableCost; }
			set { m_IsVariableCost = value; OnPropertyChanged("IsVariableCost"); }
		}
		
		public int SupplierID {
			get { return m_SupplierID; }
			set { m_SupplierID = value; OnPropertyChanged("SupplierID"); }
		}
		
		public string ItemType {
			get { return m_ItemType; }
			set { m_ItemType = value; OnPropertyChanged("ItemType"); }
		}
		
		/// <summary>
		/// Serialized starts false; nothing in this class links it to the SerialNumber properties
		/// of the inventory classes.
		/// </summary>
		public bool Serialized {
			get { return m_Serialized; }
			set { m_Serialized = value; OnPropertyChanged("Serialized"); }
		}

		#endregion
		/// <summary>
		/// Strings start empty so readers need no null check right after construction, though later
		/// assignments can still store null.
		/// </summary>
		public eItem()
		{
			ItemName = string.Empty;
			ItemShortName = string.Empty;
			PartNumber = string.Empty;
			Source = string.Empty;
			Manufacturer = string.Empty;
			Status = string.Empty;
			ItemType = string.Empty;
		}
	}

}
