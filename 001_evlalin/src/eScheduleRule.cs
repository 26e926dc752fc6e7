/*
 * Holds the header of one schedule rule: an ID marked PrimaryKey, a name and a rule type string.
 * The constructor sets both strings to empty, so a new instance starts with no null text. Each
 * setter raises PropertyChanged after storing its value.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eScheduleRule : INotifyPropertyChanged
    {
        // Fields
        private int m_ScheduleRuleID;
        private string m_RuleName;
        /// <summary>
        /// RuleType is plain text; no list of allowed values is enforced here.
        /// </summary>
        private string m_RuleType;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eScheduleRule()
        {
            this.RuleName = string.Empty;
            // Assigning through the properties raises PropertyChanged twice, but no handler can be
            // attached yet, so nothing observes it.
            this.RuleType = string.Empty;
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

        public string RuleName
        {
            get
            {
                return m_RuleName;
            }
            set
            {
                m_RuleName = value;

                OnPropertyChanged("RuleName");
            }
        }

        public string RuleType
        {
            get
            {
                return m_RuleType;
            }
            set
            {
                m_RuleType = value;

                OnPropertyChanged("RuleType");
            }
        }
    }
}
