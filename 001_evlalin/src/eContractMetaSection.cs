/*
 * Holds one meta section record in which ContractID, RevisionNumber and MetaSectionNumber carry
 * the PrimaryKey attribute, alongside a name, an OrderPriority and a MetaTag string. Each setter
 * stores the value and raises PropertyChanged with its property name, and the constructor sets
 * both strings to string.Empty. MetaSectionNumber has the same name and type as the field on
 * eContractMetaItem, but nothing in either class connects the two.
 */
namespace evlalin
{
    public class eContractMetaSection: System.ComponentModel.INotifyPropertyChanged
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
        private int m_RevisionNumber;
        private int m_MetaSectionNumber;
        private string m_MetaSectionName;
        /// <summary>
        /// OrderPriority accepts any int, including duplicates and negatives. This class does not
        /// sort anything or check that priorities differ between sections.
        /// </summary>
        private int m_OrderPriority;
        private string m_MetaTag;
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
        public string MetaSectionName
        {
            get
            {
                return this.m_MetaSectionName;
            }
            // Accepts null after construction, so a reader cannot assume MetaSectionName is
            // non-null just because the constructor set it to string.Empty.
            set
            {
                m_MetaSectionName = value;
                this.OnPropertyChanged ("MetaSectionName");
            }
        }
        public int OrderPriority
        {
            get
            {
                return this.m_OrderPriority;
            }
            set
            {
                m_OrderPriority = value;
                this.OnPropertyChanged ("OrderPriority");
            }
        }
        public string MetaTag
        {
            get
            {
                return this.m_MetaTag;
            }
            set
            {
                m_MetaTag = value;
                this.OnPropertyChanged ("MetaTag");
            }
        }
        public eContractMetaSection()
        {
            this.MetaSectionName = string.Empty;
            this.MetaTag = string.Empty;
        }
    }
}
