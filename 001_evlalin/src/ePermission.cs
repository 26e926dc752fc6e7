using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Pairs a permission name with a user ID, both marked PrimaryKey. Each setter stores the value
    /// and then raises PropertyChanged named after the property.
    /// </summary>
    public class ePermission : INotifyPropertyChanged
    {
        #region OnPropertyChanged        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


		private string m_PermissionName;
		[PrimaryKey]
		public string PermissionName 
		{
			get { return m_PermissionName;}
			set 
			{
				m_PermissionName = value;
				OnPropertyChanged("PermissionName");
			}
		}

		private int m_UserID;
		[PrimaryKey]
		public int UserID 
		{
			get { return m_UserID;}
			set 
			{
				m_UserID = value;
				OnPropertyChanged("UserID");
			}
		}

		/// <summary>
		/// UserID is not set here, so a new instance has UserID 0 and an empty PermissionName.
		/// </summary>
		public ePermission()
		{
			PermissionName = String.Empty;
		}
	}
}
