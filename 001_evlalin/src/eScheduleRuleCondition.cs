/*
 * Holds one numbered condition of a schedule rule, identified by ScheduleRuleID and
 * ConditionNumber together as PrimaryKey members. It also carries a target type string and a
 * target ID. It mirrors the layout of eScheduleRuleAction, but the two are separate types and
 * share no code. Each setter raises PropertyChanged after storing its value.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eScheduleRuleCondition : INotifyPropertyChanged
    {
        // Fields
        private int m_ScheduleRuleID;
        private int m_ConditionNumber;
        private string m_ConditionTargetType;
        /// <summary>
        /// TargetID defaults to 0, and nothing here checks that it matches ConditionTargetType.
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

        public eScheduleRuleCondition()
        {
            // Starts the target type as empty text rather than null; the int fields start at 0.
            this.ConditionTargetType = string.Empty;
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
        /// ConditionNumber is unique only together with ScheduleRuleID.
        /// </summary>
        [PrimaryKey]
        public int ConditionNumber
        {
            get
            {
                return m_ConditionNumber;
            }
            set
            {
                m_ConditionNumber = value;

                OnPropertyChanged("ConditionNumber");
            }
        }

        public string ConditionTargetType
        {
            get
            {
                return m_ConditionTargetType;
            }
            set
            {
                m_ConditionTargetType = value;

                OnPropertyChanged("ConditionTargetType");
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
