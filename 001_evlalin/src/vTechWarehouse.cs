/*
 * Holds one warehouse row with its ID, name, address, city and province, together with a user ID,
 * user name, email and cell phone, all as plain mutable properties. Each setter writes its backing
 * field and then raises PropertyChanged. There is no validation and no check for an unchanged
 * value, so assigning the same string twice notifies twice.
 */
using System.ComponentModel;
namespace evlalin
{
    public class vTechWarehouse: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifies subscribers by property name. The names the setters pass match the property
        /// names exactly, and binding code relies on that to find the changed property, so renaming
        /// a property means renaming its string as well.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Integer IDs read 0 and strings read null until they are assigned.
        /// </summary>
        private int m_UserID;
        public  int UserID
        {
            get {return m_UserID;}
            set {m_UserID = value; OnPropertyChanged("UserID");}
        }

        private int m_WarehouseID;
        public  int WarehouseID
        {
            get {return m_WarehouseID;}
            set {m_WarehouseID = value; OnPropertyChanged("WarehouseID");}
        }

        private string m_WarehouseName;
        public  string WarehouseName
        {
            get {return m_WarehouseName;}
            set {m_WarehouseName = value; OnPropertyChanged("WarehouseName");}
        }

        private string m_Address;
        public  string Address
        {
            get {return m_Address;}
            set {m_Address = value; OnPropertyChanged("Address");}
        }

        private string m_City;
        public  string City
        {
            get {return m_City;}
            set {m_City = value; OnPropertyChanged("City");}
        }

        private string m_Province;
        public  string Province
        {
            get {return m_Province;}
            set {m_Province = value; OnPropertyChanged("Province");}
        }

        private string m_UserName;
        public  string UserName
        {
            get {return m_UserName;}
            set {m_UserName = value; OnPropertyChanged("UserName");}
        }

        private string m_Email;
        public  string Email
        {
            get {return m_Email;}
            set {m_Email = value; OnPropertyChanged("Email");}
        }

        private string m_CellPhone;
        public  string CellPhone
        {
            get {return m_CellPhone;}
            set {m_CellPhone = value; OnPropertyChanged("CellPhone");}
        }
    }
}
