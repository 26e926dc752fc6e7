/*
 * Holds one row pairing a user ID with a territory ID, plus the territory's code, name and
 * province, a timezone and a user name, all as plain mutable properties. Each setter stores its
 * value and then raises PropertyChanged with the property's own name, so a bound view refreshes on
 * every assignment.
 */
using System.ComponentModel;
namespace evlalin
{
    public class vTechTerritory: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this object as sender. The null check skips the call when
        /// nothing has subscribed, since invoking a null delegate would throw. Because the method
        /// is protected virtual, a subclass can override it to intercept every notification.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_UserID;
        public  int UserID
        {
            get {return m_UserID;}
            set {m_UserID = value; OnPropertyChanged("UserID");}
        }

        private int m_TerritoryID;
        public  int TerritoryID
        {
            get {return m_TerritoryID;}
            set {m_TerritoryID = value; OnPropertyChanged("TerritoryID");}
        }

        private string m_UserName;
        public  string UserName
        {
            get {return m_UserName;}
            set {m_UserName = value; OnPropertyChanged("UserName");}
        }

        private string m_Timezone;
        public  string Timezone
        {
            get {return m_Timezone;}
            set {m_Timezone = value; OnPropertyChanged("Timezone");}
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
    }
}
