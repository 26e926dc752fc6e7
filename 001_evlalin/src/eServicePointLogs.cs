/*
 * Holds one log entry: a string key marked PrimaryKey, an optional time, a work order ID, the log
 * text, an optional processed time and a source label. The constructor starts all three strings as
 * empty. Every setter raises PropertyChanged with its property name after storing the value.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eServicePointLogs : INotifyPropertyChanged
    {
        // Fields
        private string m_ServicePointLogUID;
        /// <summary>
        /// Time and Processed are separate nullable values, and neither is filled automatically by
        /// this class.
        /// </summary>
        private System.DateTime? m_Time;
        private int m_WorkOrderID;
        private string m_Log;
        /// <summary>
        /// Processed is a nullable DateTime rather than a bool: null means no time recorded, and
        /// any value counts as set.
        /// </summary>
        private System.DateTime? m_Processed;
        private string m_Source;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eServicePointLogs()
        {
            // The key starts as empty text, so two fresh instances hold the same key value until
            // each is given its own.
            this.ServicePointLogUID = string.Empty;
            this.Log = string.Empty;
            this.Source = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public string ServicePointLogUID
        {
            get
            {
                return m_ServicePointLogUID;
            }
            set
            {
                m_ServicePointLogUID = value;

                OnPropertyChanged("ServicePointLogUID");
            }
        }

        public System.DateTime? Time
        {
            get
            {
                return m_Time;
            }
            set
            {
                m_Time = value;

                OnPropertyChanged("Time");
            }
        }

        public int WorkOrderID
        {
            get
            {
                return m_WorkOrderID;
            }
            set
            {
                m_WorkOrderID = value;

                OnPropertyChanged("WorkOrderID");
            }
        }

        public string Log
        {
            get
            {
                return m_Log;
            }
            set
            {
                m_Log = value;

                OnPropertyChanged("Log");
            }
        }

        public System.DateTime? Processed
        {
            get
            {
                return m_Processed;
            }
            set
            {
                m_Processed = value;

                OnPropertyChanged("Processed");
            }
        }

        public string Source
        {
            get
            {
                return m_Source;
            }
            set
            {
                m_Source = value;

                OnPropertyChanged("Source");
            }
        }
    }
}
