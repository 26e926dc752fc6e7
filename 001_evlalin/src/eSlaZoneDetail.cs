/*
 * Holds one row of detail values as settable properties and raises PropertyChanged after each
 * assignment so listeners can react. Every setter stores the new value first and then calls
 * OnPropertyChanged with its own name, so a handler that reads the property sees the new value. No
 * setter compares the old and new values, so assigning the same value again still raises the
 * event. SlaID, SlaZoneID and Severity carry the PrimaryKey attribute; the other properties do
 * not.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSlaZoneDetail : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Reads the event field, skips raising when no handler is attached, and otherwise passes
        /// this object and the given name; the name is sent as given and is not checked against a
        /// real property.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private int m_SlaID;
        [PrimaryKey]
        public int SlaID
        {
            get { return m_SlaID; }
            set 
            { 
                m_SlaID = value;
                OnPropertyChanged("SlaID");
            }
        }

        private int m_SlaZoneID;
        [PrimaryKey]
        public int SlaZoneID
        {
            get { return m_SlaZoneID; }
            set 
            { 
                m_SlaZoneID = value;
                OnPropertyChanged("SlaZoneID");
            }
        }

        private int m_Severity;
        [PrimaryKey]
        public int Severity
        {
            get { return m_Severity; }
            set 
            { 
                m_Severity = value;
                OnPropertyChanged("Severity");
            }
        }

        private int m_CoverageID;
        public int CoverageID
        {
            get { return m_CoverageID; }
            set 
            { 
                m_CoverageID = value;
                OnPropertyChanged("CoverageID");
            }
        }

        /// <summary>
        /// The four time values are plain ints with no range check, so zero or negative values are
        /// stored and announced as they are.
        /// </summary>
        private int m_HardwareSolutionTime;
        public int HardwareSolutionTime
        {
            get { return m_HardwareSolutionTime; }
            set 
            { 
                m_HardwareSolutionTime = value;
                OnPropertyChanged("HardwareSolutionTime");
            }
        }

        private int m_HardwareResponseTime;
        public int HardwareResponseTime
        {
            get { return m_HardwareResponseTime; }
            set 
            { 
                m_HardwareResponseTime = value;
                OnPropertyChanged("HardwareResponseTime");
            }
        }

        private int m_SoftwareSolutionTime;
        public int SoftwareSolutionTime
        {
            get { return m_SoftwareSolutionTime; }
            set 
            { 
                m_SoftwareSolutionTime = value;
                OnPropertyChanged("SoftwareSolutionTime");
            }
        }

        private int m_SoftwareResponseTime;
        public int SoftwareResponseTime
        {
            get { return m_SoftwareResponseTime; }
            set 
            { 
                m_SoftwareResponseTime = value;
                OnPropertyChanged("SoftwareResponseTime");
            }
        }

        /// <summary>
        /// Like every field here it starts at its default, false, because the class has no
        /// constructor.
        /// </summary>
        private bool m_UntillDayEnd;
        public bool UntillDayEnd
        {
            get { return m_UntillDayEnd; }
            set 
            { 
                m_UntillDayEnd = value;
                OnPropertyChanged("UntillDayEnd");
            }
        }

    }
}
