/*
 * Holds one numbered action of a schedule rule, identified by ScheduleRuleID and ActionNumber
 * together as PrimaryKey members. It also carries a target type string and a target ID. It shares
 * the ScheduleRuleID key name with eScheduleRule, eScheduleRuleCondition and
 * eScheduleRuleTimeSpan, but nothing here enforces a link. Each setter raises PropertyChanged with
 * the property name.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eScheduleRuleAction : INotifyPropertyChanged
    {
        // Fields
        private int m_ScheduleRuleID;
        private int m_ActionNumber;
        private string m_ActionTargetType;
        /// <summary>
        /// TargetID is meant to be read with ActionTargetType; the default 0 is stored like any
        /// other value.
        /// </summary>
        private int m_TargetID;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eScheduleRuleAction()
        {
            this.ActionTargetType = string.Empty;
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
        /// ActionNumber distinguishes actions only within one ScheduleRuleID, so the pair, not
        /// ActionNumber alone, must be unique.
        /// </summary>
        [PrimaryKey]
        public int ActionNumber
        {
            get
            {
                return m_ActionNumber;
            }
            set
            {
                m_ActionNumber = value;

                OnPropertyChanged("ActionNumber");
            }
        }

        public string ActionTargetType
        {
            get
            {
                return m_ActionTargetType;
            }
            set
            {
                m_ActionTargetType = value;

                OnPropertyChanged("ActionTargetType");
            }
        }

        public int TargetID
        {
            get
            {
                return m_TargetID;
            }
            set
            {
                m_TargetID = value;

                OnPropertyChanged("TargetID");
            }
        }

    }
}
