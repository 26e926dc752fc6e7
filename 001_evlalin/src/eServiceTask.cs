/*
 * Holds one service task as an ID marked PrimaryKey plus a name. The name starts as an empty
 * string. Both setters store the value and raise PropertyChanged with the property name.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eServiceTask : INotifyPropertyChanged
    {
        // Fields
        private int m_ServiceTaskID;
        private string m_ServiceTaskName;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eServiceTask()
        {
            // Only the name needs initializing; the int ID already defaults to 0.
            this.ServiceTaskName = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public int ServiceTaskID
        {
            get
            {
                return m_ServiceTaskID;
            }
            set
            {
                m_ServiceTaskID = value;

                OnPropertyChanged("ServiceTaskID");
            }
        }

        public string ServiceTaskName
        {
            get
            {
                return m_ServiceTaskName;
            }
            set
            {
                m_ServiceTaskName = value;

                OnPropertyChanged("ServiceTaskName");
            }
        }
    }
}
