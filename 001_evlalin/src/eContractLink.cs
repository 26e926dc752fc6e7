/*
 * Holds one pair of contract IDs, ContractID and LinkedContractID, both marked with the PrimaryKey
 * attribute, and raises PropertyChanged from each setter. There is no constructor and no check
 * that the two IDs differ, so a new instance holds 0 and 0, and an ID linked to itself is
 * accepted.
 */
namespace evlalin
{
    public class eContractLink: System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
            }
        }
        private int m_ContractID;
        private int m_LinkedContractID;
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
        public int LinkedContractID
        {
            get
            {
                return this.m_LinkedContractID;
            }
            set
            {
                m_LinkedContractID = value;
                this.OnPropertyChanged ("LinkedContractID");
            }
        }
    }
}
