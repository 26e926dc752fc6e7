/*
 * Holds one schedule entry. It carries a user and team, optional begin and end times, and two
 * audit pairs of a time and a user ID. It also holds target IDs for software, software group,
 * territory and territory group, with a TargetType string and a Level. ScheduleID is the only
 * PrimaryKey member. Each setter stores its value and raises PropertyChanged with its property
 * name. No setter compares BegTime with EndTime or fills the audit fields, so the code that
 * creates or edits the entry must do both.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eSchedule : INotifyPropertyChanged
    {
        // Fields
        private int m_ScheduleID;
        private int m_UserID;
        /// <summary>
        /// Both times are nullable, so either end can be left unset; nothing stops EndTime from
        /// being earlier than BegTime.
        /// </summary>
        private System.DateTime? m_BegTime;
        private System.DateTime? m_EndTime;
        private int m_TeamID;
        /// <summary>
        /// EntryTime with EntryUserID and LastModifyTime with LastModifyUserID form two separate
        /// pairs; setting one pair never touches the other.
        /// </summary>
        private System.DateTime? m_EntryTime;
        private int m_EntryUserID;
        /// <summary>
        /// TargetType is free text, and the target ID fields after it are plain ints that default
        /// to 0. Nothing here ties a TargetType value to which of those IDs is filled.
        /// </summary>
        private string m_TargetType;
        private int m_SoftwareID;
        private int m_TerritoryID;
        private int m_TerritoryGroupID;
        private int m_LastModifyUserID;
        private System.DateTime? m_LastModifyTime;
        /// <summary>
        /// Level is an int with no range check.
        /// </summary>
        private int m_Level;
        private int m_SoftwareGroupID;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eSchedule()
        {
            // Only TargetType is initialized; the nullable times start as null and every int
            // starts as 0.
            this.TargetType = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public int ScheduleID
        {
            get
            {
                return m_ScheduleID;
            }
            set
            {
                m_ScheduleID = value;

                // Raised after the field is written, so a handler that reads ScheduleID back
                // already sees the new value.
                OnPropertyChanged("ScheduleID");
            }
        }

        public int UserID
        {
            get
            {
                return m_UserID;
            }
            set
            {
                m_UserID = value;

                OnPropertyChanged("UserID");
            }
        }

        public System.DateTime? BegTime
        {
            get
            {
                return m_BegTime;
            }
            set
            {
                m_BegTime = value;

                OnPropertyChanged("BegTime");
            }
        }

        public System.DateTime? EndTime
        {
            get
            {
                return m_EndTime;
            }
            set
            {
                m_EndTime = value;

                OnPropertyChanged("EndTime");
            }
        }

        public int TeamID
        {
            get
            {
                return m_TeamID;
            }
            set
            {
                m_TeamID = value;

                OnPropertyChanged("TeamID");
            }
        }

        public System.DateTime? EntryTime
        {
            get
            {
                return m_EntryTime;
            }
            set
            {
                m_EntryTime = value;

                OnPropertyChanged("EntryTime");
            }
        }

        public int EntryUserID
        {
            get
            {
                return m_EntryUserID;
            }
            set
            {
                m_EntryUserID = value;

                OnPropertyChanged("EntryUserID");
            }
        }

        public string TargetType
        {
            get
            {
                return m_TargetType;
            }
            set
            {
                m_TargetType = value;

                OnPropertyChanged("TargetType");
            }
        }

        public int SoftwareID
        {
            get
            {
                return m_SoftwareID;
            }
            set
            {
                m_SoftwareID = value;

                OnPropertyChanged("SoftwareID");
            }
        }

        public int TerritoryID
        {
            get
            {
                return m_TerritoryID;
            }
            set
            {
                m_TerritoryID = value;

                OnPropertyChanged("TerritoryID");
            }
        }

        public int TerritoryGroupID
        {
            get
            {
                return m_TerritoryGroupID;
            }
            set
            {
                m_TerritoryGroupID = value;

                OnPropertyChanged("TerritoryGroupID");
            }
        }

        public int LastModifyUserID
        {
            get
            {
                return m_LastModifyUserID;
            }
            set
            {
                m_LastModifyUserID = value;

                OnPropertyChanged("LastModifyUserID");
            }
        }

        public System.DateTime? LastModifyTime
        {
            get
            {
                return m_LastModifyTime;
            }
            set
            {
                m_LastModifyTime = value;

                OnPropertyChanged("LastModifyTime");
            }
        }

        public int Level
        {
            get
            {
                return m_Level;
            }
            set
            {
                m_Level = value;

                OnPropertyChanged("Level");
            }
        }

        public int SoftwareGroupID
        {
            get
            {
                return m_SoftwareGroupID;
            }
            set
            {
                m_SoftwareGroupID = value;

                OnPropertyChanged("SoftwareGroupID");
            }
        }

    }
}
