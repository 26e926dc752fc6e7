/*
 * Header values for a change group: the int ChangeGroupID and string ChangeGroupUID (both tagged
 * PrimaryKey), a UserID, a nullable Time, and a PrimaryTable name with a PrimaryID. eChange and
 * eChangeProperty carry the same ID and UID pair, but this class holds no collection of them.
 * Setters store their value, then raise PropertyChanged, on every assignment.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eChangeGroup : INotifyPropertyChanged
    {
        private int m_ChangeGroupID;
        private string m_ChangeGroupUID;
        private int m_UserID;
        private DateTime? m_Time;
        private string m_PrimaryTable;
        private int m_PrimaryID;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int ChangeGroupID
        {
            get { return m_ChangeGroupID; }
            set
            {
                m_ChangeGroupID = value;
                OnPropertyChanged("ChangeGroupID");
            }
        }
        [PrimaryKey]
        public string ChangeGroupUID
        {
            get { return m_ChangeGroupUID; }
            set
            {
                m_ChangeGroupUID = value;
                OnPropertyChanged("ChangeGroupUID");
            }
        }
        public int UserID
        {
            get { return m_UserID; }
            set
            {
                m_UserID = value;
                OnPropertyChanged("UserID");
            }
        }
        public DateTime? Time
        {
            get { return m_Time; }
            set
            {
                m_Time = value;
                OnPropertyChanged("Time");
            }
        }
        /// <summary>
        /// PrimaryTable and PrimaryID are separate fields, with no check that together they point
        /// at an existing row.
        /// </summary>
        public string PrimaryTable
        {
            get { return m_PrimaryTable; }
            set
            {
                m_PrimaryTable = value;
                OnPropertyChanged("PrimaryTable");
            }
        }
        public int PrimaryID
        {
            get { return m_PrimaryID; }
            set
            {
                m_PrimaryID = value;
                OnPropertyChanged("PrimaryID");
            }
        }

        /// <summary>
        /// Time is left null rather than set to the current time. Only the two strings get empty
        /// starting values; PrimaryID and UserID start at 0.
        /// </summary>
        public eChangeGroup()
        {
            ChangeGroupUID = String.Empty;
            PrimaryTable = String.Empty;
        }
    }
}
