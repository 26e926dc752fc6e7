/*
 * Holds one pricing scheme record: an ID marked PrimaryKey, a Name that the constructor starts at
 * string.Empty, and an IsDeleted flag. Each setter stores the value and raises PropertyChanged
 * with the property name.
 */
namespace evlalin
{
    public class eContractPricingScheme: System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
            }
        }
        private int m_ContractPricingSchemeID;
        private string m_Name;
        /// <summary>
        /// IsDeleted is only a stored flag that starts at false. Setting it to true removes nothing
        /// and changes no other member of this object.
        /// </summary>
        private bool m_IsDeleted;
        [PrimaryKey]
        public int ContractPricingSchemeID
        {
            get
            {
                return this.m_ContractPricingSchemeID;
            }
            set
            {
                m_ContractPricingSchemeID = value;
                this.OnPropertyChanged ("ContractPricingSchemeID");
            }
        }
        /// <summary>
        /// Name may be set to null or to the same text as another scheme's name; neither is checked
        /// here.
        /// </summary>
        public string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                m_Name = value;
                this.OnPropertyChanged ("Name");
            }
        }
        public bool IsDeleted
        {
            get
            {
                return this.m_IsDeleted;
            }
            set
            {
                m_IsDeleted = value;
                this.OnPropertyChanged ("IsDeleted");
            }
        }
        public eContractPricingScheme()
        {
            this.Name = string.Empty;
        }
    }
}
