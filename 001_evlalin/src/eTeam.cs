/*
 * Holds one team row keyed by TeamID, with name, description and type strings plus two int
 * references. The constructor empties the three strings and leaves both references at 0. Setters
 * store their value and raise PropertyChanged under the literal property name.
 * EscalationSupervisorTeamID is a plain int, and nothing in this class resolves it to another
 * eTeam or checks it against TeamID.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eTeam : INotifyPropertyChanged
    {
        int m_TeamID;
        string m_TeamName;
        string m_TeamDesc;
        string m_TeamType;
        int m_SCTypeGroupID;
        int m_EscalationSupervisorTeamID;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int TeamID
        {
            get { return m_TeamID; }
            set 
            {
                m_TeamID = value;
                OnPropertyChanged("TeamID"); 
            }
        }

        public string TeamName
        {
            get { return m_TeamName; }
            set 
            {
                m_TeamName = value;
                OnPropertyChanged("TeamName"); 
            }
        }

        public string TeamDesc
        {
            get { return m_TeamDesc; }
            set 
            {
                m_TeamDesc = value;
                OnPropertyChanged("TeamDesc"); 
            }
        }

        /// <summary>
        /// TeamType is free text. No set of allowed values is enforced here.
        /// </summary>
        public string TeamType
        {
            get { return m_TeamType; }
            set 
            {
                m_TeamType = value;
                OnPropertyChanged("TeamType"); 
            }
        }

        /// <summary>
        /// This is a plain int reference, 0 after construction.
        /// </summary>
        public int SCTypeGroupID
        {
            get { return m_SCTypeGroupID; }
            set 
            {
                m_SCTypeGroupID = value;
                OnPropertyChanged("SCTypeGroupID"); 
            }
        }

        public int EscalationSupervisorTeamID
        {
            get { return m_EscalationSupervisorTeamID; }
            set 
            {
                m_EscalationSupervisorTeamID = value;
                OnPropertyChanged("EscalationSupervisorTeamID"); 
            }
        }

        /// <summary>
        /// Each assignment raises one notification, three in total. TeamID and both int references
        /// stay 0.
        /// </summary>
        public eTeam()
        {
            TeamName = String.Empty;
            TeamDesc = String.Empty;
            TeamType = String.Empty;
        }
    }
}
