/*
 * Holds one item record, with its part number, prices, costs, dates and product type details, as a
 * set of properties that report their own changes. Each property reads and writes one private
 * field. Each setter stores the value first and then calls OnPropertyChanged with the property's
 * name, which raises PropertyChanged so that bound controls or other listeners can refresh. There
 * is no constructor and no validation, so the object starts with default field values and accepts
 * any value assigned.
 */
using System;

namespace evlalin
{
    public class vItemWithProductType : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// event that we can connect to if we want to be notified when something changes
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // creates the event invocator
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, so this check lets setters run, for
            // example while the object is filled in before anything binds to it, without invoking
            // a null delegate.
            if (this.PropertyChanged != null)
            {
                // Listeners get this object as the sender and the name as a string, so they find
                // the changed property by name alone.
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

		/// <summary>
		/// With no constructor, int and decimal fields start at 0, bool fields at false, and string
		/// fields at null until a setter runs.
		/// </summary>
		private int m_ItemID;
		private string m_ItemName;
		private string m_ItemShortName;
		private string m_PartNumber;
		private string m_Source;
		private string m_Manufacturer;
		private string m_Status;
		private decimal m_UnitPrice;
		private decimal m_UnitCostUSD;
		private int m_Warranty;
		private int m_TaxCodeID;
		private int m_EcoFeeID;
		/// <summary>
		/// The DateTime fields are nullable, so an unset time reads as null and HasValue is false,
		/// rather than showing DateTime.MinValue.
		/// </summary>
		private DateTime? m_CreatedTime;
		private DateTime? m_CostLastUpdate;
		private decimal m_PromoCost;
		private DateTime? m_PromoExpiry;
		private decimal m_UnitCostCAD;
		private decimal m_MSRP;
		private bool m_IsVariableCost;
		private int m_SupplierID;
		private string m_ItemType;
		private bool m_Serialized;
		private int m_ProductTypeID;
		private string m_ProductTypeCode;
		private string m_ProductTypeName;
		private string m_ProductTypeHardwareOrSoftware;

		public int ItemID
		{
			get { return m_ItemID; }
            // The field is stored before the event is raised, so a handler that reads ItemID sees
            // the new value. No equality check is made: assigning 5 twice raises two
            // notifications.
            set
            {
                m_ItemID = value;
                // This string must match the property name exactly. Renaming the property without
                // changing the string leaves listeners waiting for a name that is never raised.
                OnPropertyChanged("ItemID");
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

		public string ItemShortName
		{
			get { return m_ItemShortName; }
            set
            {
                m_ItemShortName = value;
                OnPropertyChanged("ItemShortName");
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

		public string Source
		{
			get { return m_Source; }
            set
            {
                m_Source = value;
                OnPropertyChanged("Source");
            }
		}

		public string Manufacturer
		{
			get { return m_Manufacturer; }
            set
            {
                m_Manufacturer = value;
                OnPropertyChanged("Manufacturer");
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

		/// <summary>
		/// UnitPrice, UnitCostUSD, UnitCostCAD, PromoCost and MSRP are separate decimal fields.
		/// Setting one never recalculates or notifies for another.
		/// </summary>
		public decimal UnitPrice
		{
			get { return m_UnitPrice; }
            set
            {
                m_UnitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
		}

		public decimal UnitCostUSD
		{
			get { return m_UnitCostUSD; }
            set
            {
                m_UnitCostUSD = value;
                OnPropertyChanged("UnitCostUSD");
            }
		}

		public int Warranty
		{
			get { return m_Warranty; }
            set
            {
                m_Warranty = value;
                OnPropertyChanged("Warranty");
            }
		}

		public int TaxCodeID
		{
			get { return m_TaxCodeID; }
            set
            {
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID");
            }
		}

		public int EcoFeeID
		{
			get { return m_EcoFeeID; }
            set
            {
                m_EcoFeeID = value;
                OnPropertyChanged("EcoFeeID");
            }
		}

		public DateTime? CreatedTime
		{
			get { return m_CreatedTime; }
            set
            {
                m_CreatedTime = value;
                OnPropertyChanged("CreatedTime");
            }
		}

		public DateTime? CostLastUpdate
		{
			get { return m_CostLastUpdate; }
            set
            {
                m_CostLastUpdate = value;
                OnPropertyChanged("CostLastUpdate");
            }
		}

		public decimal PromoCost
		{
			get { return m_PromoCost; }
            set
            {
                m_PromoCost = value;
                OnPropertyChanged("PromoCost");
            }
		}

		/// <summary>
		/// PromoExpiry is stored as given and is not compared with any other value. PromoCost is
		/// kept even after the expiry time has passed.
		/// </summary>
		public DateTime? PromoExpiry
		{
			get { return m_PromoExpiry; }
            set
            {
                m_PromoExpiry = value;
                OnPropertyChanged("PromoExpiry");
            }
		}

		public decimal UnitCostCAD
		{
			get { return m_UnitCostCAD; }
            set
            {
                m_UnitCostCAD = value;
                OnPropertyChanged("UnitCostCAD");
            }
		}

		public decimal MSRP
		{
			get { return m_MSRP; }
            set
            {
                m_MSRP = value;
                OnPropertyChanged("MSRP");
            }
		}

		public bool IsVariableCost
		{
			get { return m_IsVariableCost; }
            set
            {
                m_IsVariableCost = value;
                OnPropertyChanged("IsVariableCost");
            }
		}

		public int SupplierID
		{
			get { return m_SupplierID; }
            set
            {
                m_SupplierID = value;
                OnPropertyChanged("SupplierID");
            }
		}

		public string ItemType
		{
			get { return m_ItemType; }
            set
            {
                m_ItemType = value;
                OnPropertyChanged("ItemType");
            }
		}

		public bool Serialized
		{
			get { return m_Serialized; }
            set
            {
                m_Serialized = value;
                OnPropertyChanged("Serialized");
            }
		}

		/// <summary>
		/// The product type properties are set independently of each other. Changing ProductTypeID
		/// does not update ProductTypeCode or ProductTypeName.
		/// </summary>
		public int ProductTypeID
		{
			get { return m_ProductTypeID; }
            set
            {
                m_ProductTypeID = value;
                OnPropertyChanged("ProductTypeID");
            }
		}

		public string ProductTypeCode
		{
			get { return m_ProductTypeCode; }
            set
            {
                m_ProductTypeCode = value;
                OnPropertyChanged("ProductTypeCode");
            }
		}

		public string ProductTypeName
		{
			get { return m_ProductTypeName; }
            set
            {
                m_ProductTypeName = value;
                OnPropertyChanged("ProductTypeName");
            }
		}

		/// <summary>
		/// This setter works like the others: it stores the value and raises a notification named
		/// after the property.
		/// </summary>
		public string ProductTypeHardwareOrSoftware
		{
			get { return m_ProductTypeHardwareOrSoftware; }
            set
            {
                m_ProductTypeHardwareOrSoftware = value;
                OnPropertyChanged("ProductTypeHardwareOrSoftware");
            }
		}


	}
}
