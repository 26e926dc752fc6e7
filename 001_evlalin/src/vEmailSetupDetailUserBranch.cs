/*
 * Holds one record joining email-group, user and branch details as mutable properties, and every
 * setter stores its value and then raises PropertyChanged with the property's name. The members
 * are int IDs and strings, each assigned independently, with no lookups or checks linking an ID to
 * its name. Unassigned ints read 0 and unassigned strings read null.
 */
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// No constructor is declared, so instances start at default values and are filled one setter
    /// at a time.
    /// </summary>
    public class vEmailSetupDetailUserBranch : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when PropertyChanged has no subscribers; otherwise sends this object and
        /// the given name. Overridable, so a subclass sees every change.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
           if(PropertyChanged != null)
           {
              PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
           }
        }
        #region Properties
        #region EmailGroupID 

        private int m_EmailGroupID;

        /// <summary>
        /// Defaults to 0, which cannot be told apart from a real ID of 0.
        /// </summary>
        public int EmailGroupID
        {
            get => m_EmailGroupID;
            set
            {
                m_EmailGroupID = value;
                OnPropertyChanged("EmailGroupID");
            }
        }
        #endregion

        #region EmailGroupName 

        private string m_EmailGroupName;

        public string EmailGroupName
        {
            get => m_EmailGroupName;
            set
            {
                m_EmailGroupName = value;
                OnPropertyChanged("EmailGroupName");
            }
        }
        #endregion

        #region UserID 

        private int m_UserID;

        public int UserID
        {
            get => m_UserID;
            set
            {
                m_UserID = value;
                OnPropertyChanged("UserID");
            }
        }
        #endregion

        #region UserName 

        private string m_UserName;

        public string UserName
        {
            get => m_UserName;
            set
            {
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
        }
        #endregion

        #region Email 

        private string m_Email;

        /// <summary>
        /// A plain string; no address format is checked before it is stored and announced.
        /// </summary>
        public string Email
        {
            get => m_Email;
            set
            {
                m_Email = value;
                OnPropertyChanged("Email");
            }
        }
        #endregion

        #region BranchID 

        private int m_BranchID;

        public int BranchID
        {
            get => m_BranchID;
            set
            {
                m_BranchID = value;
                OnPropertyChanged("BranchID");
            }
        }
        #endregion

        #region Timezone 

        private string m_Timezone;

        /// <summary>
        /// Held as text with no parsing; nothing in this class converts times using it.
        /// </summary>
        public string Timezone
        {
            get => m_Timezone;
            set
            {
                m_Timezone = value;
                OnPropertyChanged("Timezone");
            }
        }
        #endregion

        #region BranchName 

        private string m_BranchName;

        public string BranchName
        {
            get => m_BranchName;
            set
            {
                m_BranchName = value;
                OnPropertyChanged("BranchName");
            }
        }
        #endregion

        #region Province 

        private string m_Province;

        /// <summary>
        /// Free text stored as assigned, null included.
        /// </summary>
        public string Province
        {
            get => m_Province;
            set
            {
                m_Province = value;
                OnPropertyChanged("Province");
            }
        }
        #endregion
        #endregion
    }
}
