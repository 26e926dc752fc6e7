/*
 * Holds one setting as a name and value pair, with SettingName as the PrimaryKey member. Both
 * strings start empty. Values are stored as text, so numbers or flags kept in SettingValue must be
 * parsed by whoever reads them.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eSetting : INotifyPropertyChanged
    {
        // Fields
        private string m_SettingName;
        private string m_SettingValue;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eSetting()
        {
            this.SettingName = string.Empty;
            this.SettingValue = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public string SettingName
        {
            get
            {
                return m_SettingName;
            }
            set
            {
                // No trimming or case folding is applied, so names differing only in case or
                // spaces are distinct keys.
                m_SettingName = value;

                OnPropertyChanged("SettingName");
            }
        }

        public string SettingValue
        {
            get
            {
                return m_SettingValue;
            }
            set
            {
                // Stored as given, without conversion.
                m_SettingValue = value;

                OnPropertyChanged("SettingValue");
            }
        }
    }
}
