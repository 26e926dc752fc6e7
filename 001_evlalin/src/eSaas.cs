/*
 * Holds one eSaas record as a set of plain values: IDs, money amounts, a term length, a
 * free-months count and a nullable creation time. Every setter stores its value and then calls
 * OnPropertyChanged with the property's name. A listener attached to PropertyChanged therefore
 * hears each assignment, including one that repeats the current value. Nothing here computes one
 * amount from another or checks them against each other. The three members tagged PrimaryKey
 * together identify a record.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eSaas : INotifyPropertyChanged
    {
        // Fields
        private int m_SaasID;
        /// <summary>
        /// The int keys and IDs default to 0 until assigned, so a new instance carries 0 for TxID
        /// and Revision, not an empty marker.
        /// </summary>
        private int m_TxID;
        private int m_Revision;
        private int m_SaasTypeID;
        /// <summary>
        /// Money amounts are decimal, so base-ten values such as 0.10 add exactly, without binary
        /// floating-point error.
        /// </summary>
        private decimal m_SubTotal;
        private decimal m_SubTotalBeforeDiscount;
        private decimal m_Discount;
        private decimal m_Total;
        private int m_TaxCodeID;
        private decimal m_Taxes;
        /// <summary>
        /// MonthsOfTerm and QtyOfMonthFree are plain ints with no range check; zero, negative
        /// values, or more free months than term months are all stored as given.
        /// </summary>
        private int m_MonthsOfTerm;
        /// <summary>
        /// Nullable, so a record without a creation time holds null rather than DateTime.MinValue.
        /// </summary>
        private System.DateTime? m_CreateTime;
        private int m_QtyOfMonthFree;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the event is null and the notification is dropped. The name
            // passed must match the property name exactly, because listeners use it to know which
            // value to read again.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        // Properties
        [PrimaryKey]
        public int SaasID
        {
            get
            {
                return m_SaasID;
            }
            set
            {
                m_SaasID = value;

                // The event is raised after the field is written, so a handler reading SaasID back
                // sees the new value. The string literal does not follow a rename of the property
                // and must be edited by hand.
                OnPropertyChanged("SaasID");
            }
        }

        /// <summary>
        /// Second of three PrimaryKey members: SaasID, TxID and Revision together identify a
        /// record, so two objects that differ only in Revision are separate records.
        /// </summary>
        [PrimaryKey]
        public int TxID
        {
            get
            {
                return m_TxID;
            }
            set
            {
                m_TxID = value;

                OnPropertyChanged("TxID");
            }
        }

        [PrimaryKey]
        public int Revision
        {
            get
            {
                return m_Revision;
            }
            set
            {
                m_Revision = value;

                OnPropertyChanged("Revision");
            }
        }

        public int SaasTypeID
        {
            get
            {
                return m_SaasTypeID;
            }
            set
            {
                m_SaasTypeID = value;

                OnPropertyChanged("SaasTypeID");
            }
        }

        public decimal SubTotal
        {
            get
            {
                return m_SubTotal;
            }
            set
            {
                m_SubTotal = value;

                OnPropertyChanged("SubTotal");
            }
        }

        public decimal SubTotalBeforeDiscount
        {
            get
            {
                return m_SubTotalBeforeDiscount;
            }
            set
            {
                m_SubTotalBeforeDiscount = value;

                OnPropertyChanged("SubTotalBeforeDiscount");
            }
        }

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
        /// Total is stored exactly as assigned. Changing SubTotal, Discount or Taxes does not
        /// recalculate it, so the code filling this object keeps the amounts consistent.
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

        public decimal Taxes
        {
            get
            {
                return m_Taxes;
            }
            set
            {
                m_Taxes = value;

                OnPropertyChanged("Taxes");
            }
        }

        public int MonthsOfTerm
        {
            get
            {
                return m_MonthsOfTerm;
            }
            set
            {
                m_MonthsOfTerm = value;

                OnPropertyChanged("MonthsOfTerm");
            }
        }

        public System.DateTime? CreateTime
        {
            get
            {
                return m_CreateTime;
            }
            set
            {
                m_CreateTime = value;

                OnPropertyChanged("CreateTime");
            }
        }

        public int QtyOfMonthFree
        {
            get
            {
                return m_QtyOfMonthFree;
            }
            set
            {
                m_QtyOfMonthFree = value;

                OnPropertyChanged("QtyOfMonthFree");
            }
        }

    }
}
