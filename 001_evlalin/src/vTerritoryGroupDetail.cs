/*
 * Holds one territory group detail row: the group ID and group name, plus a territory's ID, code,
 * name and province, all as plain mutable properties whose setters each raise PropertyChanged
 * after storing the value.
 */
using System.ComponentModel;
namespace evlalin
{
    public class vTerritoryGroupDetail: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sends this instance as sender along with the given name. With no subscribers, the null
        /// check makes the call a no-op.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_TerritoryGroupID;
        public  int TerritoryGroupID
        {
            get {return m_TerritoryGroupID;}
            set {m_TerritoryGroupID = value; OnPropertyChanged("TerritoryGroupID");}
        }

        private int m_TerritoryID;
        public  int TerritoryID
        {
            get {return m_TerritoryID;}
            set {m_TerritoryID = value; OnPropertyChanged("TerritoryID");}
        }

        private string m_TerritoryCode;
        public  string TerritoryCode
        {
            get {return m_TerritoryCode;}
            set {m_TerritoryCode = value; OnPropertyChanged("TerritoryCode");}
        }

        private string m_TerritoryName;
        public  string TerritoryName
        {
            get {return m_TerritoryName;}
            set {m_TerritoryName = value; OnPropertyChanged("TerritoryName");}
        }

        private string m_Province;
        public  string Province
        {
            get {return m_Province;}
            set {m_Province = value; OnPropertyChanged("Province");}
        }

        /// <summary>
        /// TerritoryGroup holds the group's name as a string and is not kept in step with
        /// TerritoryGroupID; setting one leaves the other unchanged.
        /// </summary>
        private string m_TerritoryGroup;
        public  string TerritoryGroup
        {
            get {return m_TerritoryGroup;}
            set {m_TerritoryGroup = value; OnPropertyChanged("TerritoryGroup");}
        }
    }
}
