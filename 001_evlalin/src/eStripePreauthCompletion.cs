/*
 * Records a completion against an earlier payment, keyed by its own PreauthCompletionGUID. It
 * points back by PaymentGUID and SessionGUID to the payment and session rows. It carries its own
 * amount, currency, result and payment intent ID, so the completed amount is stored apart from the
 * payment's Amount and nothing here requires the two to match. Each setter stores its value and
 * raises PropertyChanged by name. The constructor empties all six strings, leaving Amount at 0 and
 * CreatedTime null.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStripePreauthCompletion : INotifyPropertyChanged
    {
        string m_PreauthCompletionGUID;
        string m_PaymentGUID;
        string m_SessionGUID;
        DateTime? m_CreatedTime;
        decimal m_Amount;
        string m_CurrencyCode;
        string m_Result;
        string m_PaymentIntentID;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public string PreauthCompletionGUID
        {
            get { return m_PreauthCompletionGUID; }
            set 
            {
                m_PreauthCompletionGUID = value;
                OnPropertyChanged("PreauthCompletionGUID"); 
            }
        }

        /// <summary>
        /// Only the shared name links this to eStripePayment.PaymentGUID. Nothing in this class
        /// checks that such a payment exists.
        /// </summary>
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

        public DateTime? CreatedTime
        {
            get { return m_CreatedTime; }
            set 
            {
                m_CreatedTime = value;
                OnPropertyChanged("CreatedTime"); 
            }
        }

        /// <summary>
        /// This is a decimal with no range check, and it is 0 after construction.
        /// </summary>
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

        public eStripePreauthCompletion()
        {
            PreauthCompletionGUID = String.Empty;
            PaymentGUID = String.Empty;
            SessionGUID = String.Empty;
            CurrencyCode = String.Empty;
            Result = String.Empty;
            PaymentIntentID = String.Empty;
        }
    }
}
