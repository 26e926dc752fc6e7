/*
 * Holds per-revision hardware and software totals for a contract as a bindable object. Each of its
 * four setters stores a value and then raises PropertyChanged by name. The two totals are
 * independent, and neither is summed from section rows here.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
    public class vContractHardwareSoftwareSection : INotifyPropertyChanged
    {
        private int m_ContractID;
        private int m_RevisionNumber;
        private decimal m_HardwareTotal;
        private decimal m_SoftwareTotal;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // The handler is invoked through a local copy, so a concurrent unsubscribe cannot
                // leave a null delegate to call.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public int ContractID
        {
            get { return m_ContractID; }
            set
            {
                m_ContractID = value;
                OnPropertyChanged("ContractID");
            }
        }

        public int RevisionNumber
        {
            get { return m_RevisionNumber; }
            set
            {
                m_RevisionNumber = value;
                OnPropertyChanged("RevisionNumber");
            }
        }

        public decimal HardwareTotal
        {
            get { return m_HardwareTotal; }
            set
            {
                // HardwareTotal and SoftwareTotal are never added together here; a combined
                // figure, such as 60 plus 40 giving 100, is left for the caller.
                m_HardwareTotal = value;
                OnPropertyChanged("HardwareTotal");
            }
        }

        public decimal SoftwareTotal
        {
            get { return m_SoftwareTotal; }
            set
            {
                m_SoftwareTotal = value;
                OnPropertyChanged("SoftwareTotal");
            }
        }
    }
}
