/*
 * Holds one eSla record: a PrimaryKey ID, a name and two boolean options. The bools default to
 * false on a new instance. Each setter raises PropertyChanged with the property name after storing
 * the value.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eSla : INotifyPropertyChanged
    {
        // Fields
        private int m_SlaID;
        private string m_SlaName;
        /// <summary>
        /// Both flags start false, because the constructor sets only SlaName.
        /// </summary>
        private bool m_SetResolveTimeOnWorkOrder;
        private bool m_ShowSoftwareSummary;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the event is null and the change goes unannounced.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eSla()
        {
            this.SlaName = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public int SlaID
        {
            get
            {
                return m_SlaID;
            }
            set
            {
                m_SlaID = value;

                OnPropertyChanged("SlaID");
            }
        }

        public string SlaName
        {
            get
            {
                return m_SlaName;
            }
            set
            {
                m_SlaName = value;

                OnPropertyChanged("SlaName");
            }
        }

        public bool SetResolveTimeOnWorkOrder
        {
            get
            {
                return m_SetResolveTimeOnWorkOrder;
            }
            set
            {
                m_SetResolveTimeOnWorkOrder = value;

                OnPropertyChanged("SetResolveTimeOnWorkOrder");
            }
        }

        public bool ShowSoftwareSummary
        {
            get
            {
                return m_ShowSoftwareSummary;
            }
            set
            {
                m_ShowSoftwareSummary = value;

                OnPropertyChanged("ShowSoftwareSummary");
            }
        }
    }
}
