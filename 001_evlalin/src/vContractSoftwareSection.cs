/*
 * Holds one contract software section's values as plain properties and reports every change
 * through INotifyPropertyChanged. Each setter stores the new value in its backing field first and
 * then calls OnPropertyChanged with the property's name, so a handler that reads the property back
 * sees the new value. No setter compares old and new values, checks its input or touches another
 * property, so the money fields keep whatever figures they are given. Three properties carry the
 * PrimaryKey attribute, and the class itself treats them like the rest.
 */
using System.ComponentModel;

namespace evlalin
{
    public class vContractSoftwareSection : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a handler subscribes; OnPropertyChanged allows for that, so setters can
        /// run on an object nobody is watching.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name. The null-conditional call reads the delegate
        /// once, so a handler removed between the check and the call cannot cause a
        /// NullReferenceException. Being protected and virtual, it lets a subclass add work around
        /// every notification from every setter.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    
        /// <summary>
        /// Maps to contractsoftwaresection.ContractID
        /// </summary>
        private int m_ContractID;
        /// <summary>
        /// One of three properties marked PrimaryKey, with RevisionNumber and SectionNumber. Its
        /// setter works like every other setter: it assigns and notifies on each call, with no
        /// check on the value and no guard against changing it later.
        /// </summary>
        [PrimaryKey]
        public int ContractID
        {
            get
            {
                return m_ContractID;
            }
            set
            {
                m_ContractID = value;
                // The literal must match the property name exactly. Listeners that look up the
                // property by the name they receive will miss or misread the change if the
                // property is renamed and this string is not.
                OnPropertyChanged("ContractID");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.RevisionNumber
        /// </summary>
        private int m_RevisionNumber;
        [PrimaryKey]
        public int RevisionNumber
        {
            get
            {
                return m_RevisionNumber;
            }
            set
            {
                m_RevisionNumber = value;
                OnPropertyChanged("RevisionNumber");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.SectionNumber
        /// </summary>
        private int m_SectionNumber;
        [PrimaryKey]
        public int SectionNumber
        {
            get
            {
                return m_SectionNumber;
            }
            set
            {
                m_SectionNumber = value;
                OnPropertyChanged("SectionNumber");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.SectionName
        /// </summary>
        private string m_SectionName;
        public string SectionName
        {
            get
            {
                return m_SectionName;
            }
            set
            {
                m_SectionName = value;
                OnPropertyChanged("SectionName");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.OrderPriority
        /// </summary>
        private int m_OrderPriority;
        /// <summary>
        /// A plain int with no range check; until assigned it reads 0, so a 0 here cannot be told
        /// apart from an unset value.
        /// </summary>
        public int OrderPriority
        {
            get
            {
                return m_OrderPriority;
            }
            set
            {
                m_OrderPriority = value;
                OnPropertyChanged("OrderPriority");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.PricingType
        /// </summary>
        private string m_PricingType;
        /// <summary>
        /// Free text; the class accepts any string, including null, and does not limit it to a set
        /// of pricing types.
        /// </summary>
        public string PricingType
        {
            get
            {
                return m_PricingType;
            }
            set
            {
                m_PricingType = value;
                OnPropertyChanged("PricingType");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.TaxCodeID
        /// </summary>
        private int m_TaxCodeID;
        public int TaxCodeID
        {
            get
            {
                return m_TaxCodeID;
            }
            set
            {
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.Discount
        /// </summary>
        private decimal m_Discount;
        /// <summary>
        /// Decimal keeps base-ten amounts exact, so a figure such as 0.10 is stored without the
        /// binary rounding a double would add.
        /// </summary>
        public decimal Discount
        {
            get
            {
                return m_Discount;
            }
            set
            {
                m_Discount = value;
                OnPropertyChanged("Discount");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.ProratedDiscount
        /// </summary>
        private decimal m_ProratedDiscount;
        public decimal ProratedDiscount
        {
            get
            {
                return m_ProratedDiscount;
            }
            set
            {
                m_ProratedDiscount = value;
                OnPropertyChanged("ProratedDiscount");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.TotalDiscount
        /// </summary>
        private decimal m_TotalDiscount;
        /// <summary>
        /// TotalDiscount is not computed from Discount and ProratedDiscount. Setting either of
        /// those leaves this value as it was and raises no TotalDiscount notification.
        /// </summary>
        public decimal TotalDiscount
        {
            get
            {
                return m_TotalDiscount;
            }
            set
            {
                m_TotalDiscount = value;
                OnPropertyChanged("TotalDiscount");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.TotalBeforeDiscount
        /// </summary>
        private decimal m_TotalBeforeDiscount;
        public decimal TotalBeforeDiscount
        {
            get
            {
                return m_TotalBeforeDiscount;
            }
            set
            {
                m_TotalBeforeDiscount = value;
                OnPropertyChanged("TotalBeforeDiscount");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.Total
        /// </summary>
        private decimal m_Total;
        /// <summary>
        /// Total is stored, not derived. With TotalBeforeDiscount 100 and TotalDiscount 15, Total
        /// still reads whatever was last assigned, not 85. Setting either of the other two raises
        /// no notification for Total.
        /// </summary>
        public decimal Total
        {
            get
            {
                return m_Total;
            }
            set
            {
                m_Total = value;
                OnPropertyChanged("Total");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.MetaTag
        /// </summary>
        private string m_MetaTag;
        /// <summary>
        /// Strings start as null, not empty, until a value is assigned.
        /// </summary>
        public string MetaTag
        {
            get
            {
                return m_MetaTag;
            }
            set
            {
                m_MetaTag = value;
                OnPropertyChanged("MetaTag");
            }
        }

        /// <summary>
        /// Maps to contractsoftwaresection.IsNotPrint
        /// </summary>
        private bool m_IsNotPrint;
        /// <summary>
        /// A new instance reads false here until the setter is called.
        /// </summary>
        public bool IsNotPrint
        {
            get
            {
                return m_IsNotPrint;
            }
            set
            {
                m_IsNotPrint = value;
                OnPropertyChanged("IsNotPrint");
            }
        }
    }
}
