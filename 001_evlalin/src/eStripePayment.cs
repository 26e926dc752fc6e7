/*
 * Holds one payment record keyed by PaymentGUID, tying it to a session, an amount and currency
 * code, a result string, a payment intent ID and a payment type. Every setter writes its field and
 * then raises PropertyChanged under the property's literal name, without comparing old and new
 * values. The constructor gives all six string properties empty strings, while Amount starts at 0
 * and CreatedTime at null. The GUID-named members are plain strings, and nothing here checks their
 * format.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStripePayment : INotifyPropertyChanged
    {
        string m_PaymentGUID;
        string m_SessionGUID;
        DateTime? m_CreatedTime;
        /// <summary>
        /// Decimal keeps a value such as 12.34 exactly in base ten rather than as a binary
        /// approximation. No sign or range check is made on it.
        /// </summary>
        decimal m_Amount;
        string m_CurrencyCode;
        string m_Result;
        string m_PaymentIntentID;
        string m_PaymentType;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public string PaymentGUID
        {
            get { return m_PaymentGUID; }
            set 
            {
                m_PaymentGUID = value;
                OnPropertyChanged("PaymentGUID"); 
            }
        }

        public string SessionGUID
        {
            get { return m_SessionGUID; }
            set 
            {
                m_SessionGUID = value;
                OnPropertyChanged("SessionGUID"); 
            }
        }

        /// <summary>
        /// Because this is nullable, a new instance has no creation time until a caller sets one.
        /// </summary>
        public DateTime? CreatedTime
        {
            get { return m_CreatedTime; }
            set 
            {
                m_CreatedTime = value;
                OnPropertyChanged("CreatedTime"); 
            }
        }

        public decimal Amount
        {
            get { return m_Amount; }
            set 
            {
                m_Amount = value;
                OnPropertyChanged("Amount"); 
            }
        }

        public string CurrencyCode
        {
            get { return m_CurrencyCode; }
            set 
            {
                m_CurrencyCode = value;
                OnPropertyChanged("CurrencyCode"); 
            }
        }

        public string Result
        {
            get { return m_Result; }
            set 
            {
                m_Result = value;
                OnPropertyChanged("Result"); 
            }
        }

        public string PaymentIntentID
        {
            get { return m_PaymentIntentID; }
            set 
            {
                m_PaymentIntentID = value;
                OnPropertyChanged("PaymentIntentID"); 
            }
        }

        public string PaymentType
        {
            get { return m_PaymentType; }
            set 
            {
                m_PaymentType = value;
                OnPropertyChanged("PaymentType"); 
            }
        }

        /// <summary>
        /// Each line runs through a setter, so construction raises six notifications in all.
        /// </summary>
        public eStripePayment()
        {
            PaymentGUID = String.Empty;
            SessionGUID = String.Empty;
            CurrencyCode = String.Empty;
            Result = String.Empty;
            PaymentIntentID = String.Empty;
            PaymentType = String.Empty;
        }
    }
}
