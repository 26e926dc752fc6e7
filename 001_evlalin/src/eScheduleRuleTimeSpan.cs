/*
 * Holds one numbered time span of a schedule rule, keyed by ScheduleRuleID and TimeSpanNumber
 * together. It carries a day-of-week string and start and end minute values. DayOfWeek is a
 * string, not System.DayOfWeek, and starts empty. Setters raise PropertyChanged after storing, and
 * none checks the minutes.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eScheduleRuleTimeSpan : INotifyPropertyChanged
    {
        // Fields
        private int m_ScheduleRuleID;
        private int m_TimeSpanNumber;
        /// <summary>
        /// The property named DayOfWeek hides the System.DayOfWeek type name inside this class, so
        /// code here has to write System.DayOfWeek to reach the enum.
        /// </summary>
        private string m_DayOfWeek;
        /// <summary>
        /// StartMinute and EndMinute are plain ints with no range check; negative values, or
        /// EndMinute below StartMinute, are stored as given.
        /// </summary>
        private int m_StartMinute;
        private int m_EndMinute;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eScheduleRuleTimeSpan()
        {
            this.DayOfWeek = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public int ScheduleRuleID
        {
            get
            {
                return m_ScheduleRuleID;
            }
            set
            {
                m_ScheduleRuleID = value;

                OnPropertyChanged("ScheduleRuleID");
            }
        }

        /// <summary>
        /// TimeSpanNumber is unique only together with ScheduleRuleID, so one rule can hold several
        /// spans.
        /// </summary>
        [PrimaryKey]
        public int TimeSpanNumber
        {
            get
            {
                return m_TimeSpanNumber;
            }
            set
            {
                m_TimeSpanNumber = value;

                OnPropertyChanged("TimeSpanNumber");
            }
        }

        public string DayOfWeek
        {
            get
            {
                return m_DayOfWeek;
            }
            set
            {
                m_DayOfWeek = value;

                OnPropertyChanged("DayOfWeek");
            }
        }

        public int StartMinute
        {
            get
            {
                return m_StartMinute;
            }
            set
            {
                m_StartMinute = value;

                OnPropertyChanged("StartMinute");
            }
        }

        public int EndMinute
        {
            get
            {
                return m_EndMinute;
            }
            set
            {
                m_EndMinute = value;

                OnPropertyChanged("EndMinute");
            }
        }

    }
}
