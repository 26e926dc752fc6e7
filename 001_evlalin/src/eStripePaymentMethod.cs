/*
 * Stores a saved payment method keyed by SessionGUID, linking a checkout session ID, a Stripe
 * payment method ID, an account string and a customer ID. Setters write their field and then
 * announce the property name, so data binding sees each change. The four strings start empty from
 * the constructor. A fresh instance reports 0 for CustomerID and null for CreatedTime until they
 * are assigned.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStripePaymentMethod : INotifyPropertyChanged
    {
        string m_SessionGUID;
        string m_CheckoutSessionID;
        string m_StripePaymentMethodID;
        string m_PaymentAccount;
        int m_CustomerID;
        DateTime? m_CreatedTime;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// SessionGUID is the only member marked PrimaryKey. eStripePayment and
        /// eStripePreauthCompletion each hold a string property of the same name.
        /// </summary>
        [PrimaryKey]
        public string SessionGUID
        {
            get { return m_SessionGUID; }
            set 
            {
                m_SessionGUID = value;
                OnPropertyChanged("SessionGUID"); 
            }
        }

        public string CheckoutSessionID
        {
            get { return m_CheckoutSessionID; }
            set 
            {
                m_CheckoutSessionID = value;
                OnPropertyChanged("CheckoutSessionID"); 
            }
        }

        public string StripePaymentMethodID
        {
            get { return m_StripePaymentMethodID; }
            set 
            {
                m_StripePaymentMethodID = value;
                OnPropertyChanged("StripePaymentMethodID"); 
            }
        }

        /// <summary>
        /// PaymentAccount is free text, and nothing in this class parses or formats it.
        /// </summary>
        public string PaymentAccount
        {
            get { return m_PaymentAccount; }
            set 
            {
                m_PaymentAccount = value;
                OnPropertyChanged("PaymentAccount"); 
            }
        }

        public int CustomerID
        {
            get { return m_CustomerID; }
            set 
            {
                m_CustomerID = value;
                OnPropertyChanged("CustomerID"); 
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
        /// The four assignments each raise a notification. CustomerID and CreatedTime are left at
        /// their defaults.
        /// </summary>
        public eStripePaymentMethod()
        {
            SessionGUID = String.Empty;
            CheckoutSessionID = String.Empty;
            StripePaymentMethodID = String.Empty;
            PaymentAccount = String.Empty;
        }
    }
}
