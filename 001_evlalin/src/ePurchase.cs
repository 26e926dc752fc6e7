using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Holds a purchase order header. It records the ordering user, supplier and warehouse, order
    /// and approval data, a subtotal, and free-text notes, header and footer. It also holds a
    /// ship-to address split into name, address, city, province, country and postal code. Every
    /// setter stores the value and raises PropertyChanged with the property's name whether or not
    /// the value changed, so listeners may see repeated notifications. PurchaseID is the only
    /// PrimaryKey member.
    /// </summary>
    public class ePurchase : INotifyPropertyChanged
    {
        #region OnPropertyChanged        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


		/// <summary>
		/// PurchaseID is an int left at 0 by the constructor until a caller assigns one.
		/// </summary>
		private int m_PurchaseID;
		[PrimaryKey]
		public int PurchaseID 
		{
			get { return m_PurchaseID;}
			set 
			{
				m_PurchaseID = value;
				OnPropertyChanged("PurchaseID");
			}
		}

		private int m_UserID;
		public int UserID 
		{
			get { return m_UserID;}
			set 
			{
				m_UserID = value;
				OnPropertyChanged("UserID");
			}
		}

		private int m_SupplierID;
		public int SupplierID 
		{
			get { return m_SupplierID;}
			set 
			{
				m_SupplierID = value;
				OnPropertyChanged("SupplierID");
			}
		}

		private DateTime? m_OrderDate;
		public DateTime? OrderDate 
		{
			get { return m_OrderDate;}
			set 
			{
				m_OrderDate = value;
				OnPropertyChanged("OrderDate");
			}
		}

		private string m_OrderNumber;
		public string OrderNumber 
		{
			get { return m_OrderNumber;}
			set 
			{
				m_OrderNumber = value;
				OnPropertyChanged("OrderNumber");
			}
		}

		/// <summary>
		/// SubTotal is a decimal stored as given. Nothing in this class sums it from
		/// ePurchaseDetail lines or rounds it, so the caller must keep it in step with the lines.
		/// </summary>
		private decimal m_SubTotal;
		public decimal SubTotal 
		{
			get { return m_SubTotal;}
			set 
			{
				m_SubTotal = value;
				OnPropertyChanged("SubTotal");
			}
		}

		/// <summary>
		/// STS is set to String.Empty by the constructor and otherwise holds whatever text callers
		/// assign.
		/// </summary>
		private string m_STS;
		public string STS 
		{
			get { return m_STS;}
			set 
			{
				m_STS = value;
				OnPropertyChanged("STS");
			}
		}

		private string m_Notes;
		public string Notes 
		{
			get { return m_Notes;}
			set 
			{
				m_Notes = value;
				OnPropertyChanged("Notes");
			}
		}

		private string m_Header;
		public string Header 
		{
			get { return m_Header;}
			set 
			{
				m_Header = value;
				OnPropertyChanged("Header");
			}
		}

		private string m_Footer;
		public string Footer 
		{
			get { return m_Footer;}
			set 
			{
				m_Footer = value;
				OnPropertyChanged("Footer");
			}
		}

		private int m_WarehouseID;
		public int WarehouseID 
		{
			get { return m_WarehouseID;}
			set 
			{
				m_WarehouseID = value;
				OnPropertyChanged("WarehouseID");
			}
		}

		/// <summary>
		/// ApprovedDate and ApprovedByUserID are set separately. This class does not stop a null
		/// ApprovedDate from standing beside a nonzero ApprovedByUserID.
		/// </summary>
		private DateTime? m_ApprovedDate;
		public DateTime? ApprovedDate 
		{
			get { return m_ApprovedDate;}
			set 
			{
				m_ApprovedDate = value;
				OnPropertyChanged("ApprovedDate");
			}
		}

		private int m_ApprovedByUserID;
		public int ApprovedByUserID 
		{
			get { return m_ApprovedByUserID;}
			set 
			{
				m_ApprovedByUserID = value;
				OnPropertyChanged("ApprovedByUserID");
			}
		}

		private string m_Reference;
		public string Reference 
		{
			get { return m_Reference;}
			set 
			{
				m_Reference = value;
				OnPropertyChanged("Reference");
			}
		}

		/// <summary>
		/// The six ShipTo strings are independent properties, each raising its own PropertyChanged,
		/// so filling in a whole address fires six events.
		/// </summary>
		private string m_ShipToName;
		public string ShipToName 
		{
			get { return m_ShipToName;}
			set 
			{
				m_ShipToName = value;
				OnPropertyChanged("ShipToName");
			}
		}

		private string m_ShipToAddress;
		public string ShipToAddress 
		{
			get { return m_ShipToAddress;}
			set 
			{
				m_ShipToAddress = value;
				OnPropertyChanged("ShipToAddress");
			}
		}

		private string m_ShipToCity;
		public string ShipToCity 
		{
			get { return m_ShipToCity;}
			set 
			{
				m_ShipToCity = value;
				OnPropertyChanged("ShipToCity");
			}
		}

		private string m_ShipToProvince;
		public string ShipToProvince 
		{
			get { return m_ShipToProvince;}
			set 
			{
				m_ShipToProvince = value;
				OnPropertyChanged("ShipToProvince");
			}
		}

		private string m_ShipToCountry;
		public string ShipToCountry 
		{
			get { return m_ShipToCountry;}
			set 
			{
				m_ShipToCountry = value;
				OnPropertyChanged("ShipToCountry");
			}
		}

		private string m_ShipToPostal;
		public string ShipToPostal 
		{
			get { return m_ShipToPostal;}
			set 
			{
				m_ShipToPostal = value;
				OnPropertyChanged("ShipToPostal");
			}
		}

		/// <summary>
		/// Every string property starts as String.Empty, so code can read, concatenate or compare
		/// them without null checks unless a caller later assigns null. IDs start at 0, dates at
		/// null and SubTotal at 0.
		/// </summary>
		public ePurchase()
		{
			OrderNumber = String.Empty;
			STS = String.Empty;
			Notes = String.Empty;
			Header = String.Empty;
			Footer = String.Empty;
			Reference = String.Empty;
			ShipToName = String.Empty;
			ShipToAddress = String.Empty;
			ShipToCity = String.Empty;
			ShipToProvince = String.Empty;
			ShipToCountry = String.Empty;
			ShipToPostal = String.Empty;
		}
	}
}
