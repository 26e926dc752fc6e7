/*
 * Holds one meta item record keyed by ContractID, RevisionNumber and ContractItemID, the three
 * members carrying the PrimaryKey attribute. Its other members are a MetaSectionNumber, a
 * description, item and product type IDs, a quantity and a HardwareOrSoftware text field. It
 * shares its key members and several fields with eContractItem but has no warranty or contract
 * dates and no price or tax members. Each setter stores its value and raises PropertyChanged with
 * the property name, without validation or equality checks.
 */
using System;

namespace evlalin
{
    public class eContractMetaItem: System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Skips the event entirely when no handler is attached, so setting properties on an
        /// unobserved instance costs only the field write and a null check.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
            }
        }
        private int m_ContractID;
        private int m_RevisionNumber;
        private int m_ContractItemID;
        /// <summary>
        /// MetaSectionNumber is an ordinary int without the PrimaryKey attribute. Nothing here
        /// checks that a section with this number exists, and an unset value reads as 0.
        /// </summary>
        private int m_MetaSectionNumber;
        private string m_Description;
        private int m_ItemID;
        private int m_ProductTypeID;
        private int m_Quantity;
        private string m_HardwareOrSoftware;
        /// <summary>
        /// Null until assigned and independent of ProductTypeID; changing one does not update the
        /// other.
        /// </summary>
        private DateTime? m_ProductTypeRetrievalTime;
        [PrimaryKey]
        public int ContractID
        {
            get
            {
                return this.m_ContractID;
            }
            set
            {
                m_ContractID = value;
                this.OnPropertyChanged ("ContractID");
            }
        }
        [PrimaryKey]
        public int RevisionNumber
        {
            get
            {
                return this.m_RevisionNumber;
            }
            set
            {
                m_RevisionNumber = value;
                this.OnPropertyChanged ("RevisionNumber");
            }
        }
        [PrimaryKey]
        public int ContractItemID
        {
            get
            {
                return this.m_ContractItemID;
            }
            set
            {
                m_ContractItemID = value;
                this.OnPropertyChanged ("ContractItemID");
            }
        }
        public int MetaSectionNumber
        {
            get
            {
                return this.m_MetaSectionNumber;
            }
            set
            {
                m_MetaSectionNumber = value;
                this.OnPropertyChanged ("MetaSectionNumber");
            }
        }
        public string Description
        {
            get
            {
                return this.m_Description;
            }
            set
            {
                m_Description = value;
                this.OnPropertyChanged ("Description");
            }
        }
        public int ItemID
        {
            get
            {
                return this.m_ItemID;
            }
            set
            {
                m_ItemID = value;
                this.OnPropertyChanged ("ItemID");
            }
        }
        public int ProductTypeID
        {
            get
            {
                return this.m_ProductTypeID;
            }
            set
            {
                m_ProductTypeID = value;
                this.OnPropertyChanged ("ProductTypeID");
            }
        }
        public int Quantity
        {
            get
            {
                return this.m_Quantity;
            }
            set
            {
                m_Quantity = value;
                this.OnPropertyChanged ("Quantity");
            }
        }
        public string HardwareOrSoftware
        {
            get
            {
                return this.m_HardwareOrSoftware;
            }
            set
            {
                m_HardwareOrSoftware = value;
                this.OnPropertyChanged ("HardwareOrSoftware");
            }
        }
        public DateTime? ProductTypeRetrievalTime
        {
            get
            {
                return this.m_ProductTypeRetrievalTime;
            }
            set
            {
                m_ProductTypeRetrievalTime = value;
                this.OnPropertyChanged ("ProductTypeRetrievalTime");
            }
        }
        /// <summary>
        /// Only the two strings are initialised; the int fields stay 0 and ProductTypeRetrievalTime
        /// stays null.
        /// </summary>
        public eContractMetaItem()
        {
            this.Description = string.Empty;
            this.HardwareOrSoftware = string.Empty;
        }
    }
}
