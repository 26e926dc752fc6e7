/*
 * Joins a tax code to a tax by pairing TaxCodeID with TaxID, both marked PrimaryKey. Several
 * instances sharing one TaxCodeID with different TaxID values link one eTaxCode to several eTax
 * rows. Both IDs start at 0, and each assignment raises PropertyChanged by name.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eTaxCodeDetail : INotifyPropertyChanged
    {
        int m_TaxCodeID;
        int m_TaxID;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int TaxCodeID
        {
            get { return m_TaxCodeID; }
            set 
            {
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID"); 
            }
        }

        [PrimaryKey]
        public int TaxID
        {
            get { return m_TaxID; }
            set 
            {
                m_TaxID = value;
                OnPropertyChanged("TaxID"); 
            }
        }
    }
}
