/*
 * Holds one eSaas type as an ID marked PrimaryKey plus a name. Both setters store the value and
 * raise PropertyChanged with the property name. The constructor starts SaasTypeName as an empty
 * string instead of null.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eSaasType : INotifyPropertyChanged
    {
        // Fields
        private int m_SaasTypeID;
        private string m_SaasTypeName;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eSaasType()
        {
            this.SaasTypeName = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public int SaasTypeID
        {
            get
            {
                return m_SaasTypeID;
            }
            set
            {
                // The ID defaults to 0 on a new instance until a caller assigns one; no uniqueness
                // is checked here.
                m_SaasTypeID = value;

                OnPropertyChanged("SaasTypeID");
            }
        }

        public string SaasTypeName
        {
            get
            {
                return m_SaasTypeName;
            }
            set
            {
                m_SaasTypeName = value;

                OnPropertyChanged("SaasTypeName");
            }
        }
    }
}
