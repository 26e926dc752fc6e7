/*
 * Holds one customer user's login and group values as bindable properties. Each setter stores its
 * value and then raises PropertyChanged with the property name. The class does no hashing,
 * verification or counting itself: Password, Salt, VerificationCode, VerificationExpiry and
 * Attempts are kept exactly as assigned. Active and GroupActive are two separate flags that it
 * never combines.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class vCustomerUser : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reads the delegate once through ?., so no handlers means no call and no exception.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    
        /// <summary>
        /// Maps to customeruser.CustomerUserGroupID
        /// </summary>
        private int m_CustomerUserGroupID;
        /// <summary>
        /// The group ID sits on the same object as the group's name and flag. Changing
        /// CustomerUserGroupID does not refresh GroupName or GroupActive; they keep the old group's
        /// values until assigned.
        /// </summary>
        public int CustomerUserGroupID
        {
            get
            {
                return m_CustomerUserGroupID;
            }
            set
            {
                m_CustomerUserGroupID = value;
                OnPropertyChanged("CustomerUserGroupID");
            }
        }

        /// <summary>
        /// Maps to customeruser.CustomerUserID
        /// </summary>
        private int m_CustomerUserID;
        public int CustomerUserID
        {
            get
            {
                return m_CustomerUserID;
            }
            set
            {
                m_CustomerUserID = value;
                OnPropertyChanged("CustomerUserID");
            }
        }

        /// <summary>
        /// Maps to customeruser.UserName
        /// </summary>
        private string m_UserName;
        /// <summary>
        /// UserName and Email are separate strings; the class neither requires one nor derives one
        /// from the other.
        /// </summary>
        public string UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Maps to customeruser.Email
        /// </summary>
        private string m_Email;
        public string Email
        {
            get
            {
                return m_Email;
            }
            set
            {
                m_Email = value;
                OnPropertyChanged("Email");
            }
        }

        /// <summary>
        /// Maps to customeruser.Password
        /// </summary>
        private string m_Password;
        /// <summary>
        /// Stored as the string given. The class does not hash it, compare it or combine it with
        /// Salt.
        /// </summary>
        public string Password
        {
            get
            {
                return m_Password;
            }
            set
            {
                m_Password = value;
                OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Maps to customeruser.Salt
        /// </summary>
        private string m_Salt;
        /// <summary>
        /// Holds the salt string as assigned; nothing here creates one or uses it.
        /// </summary>
        public string Salt
        {
            get
            {
                return m_Salt;
            }
            set
            {
                m_Salt = value;
                OnPropertyChanged("Salt");
            }
        }

        /// <summary>
        /// Maps to customeruser.VerificationCode
        /// </summary>
        private string m_VerificationCode;
        /// <summary>
        /// Kept without any link to VerificationExpiry; setting a new code does not reset the
        /// expiry, and the reverse also holds.
        /// </summary>
        public string VerificationCode
        {
            get
            {
                return m_VerificationCode;
            }
            set
            {
                m_VerificationCode = value;
                OnPropertyChanged("VerificationCode");
            }
        }

        /// <summary>
        /// Maps to customeruser.VerificationExpiry
        /// </summary>
        private DateTime? m_VerificationExpiry;
        /// <summary>
        /// Null means no expiry is held. A lifted comparison such as VerificationExpiry &gt;
        /// DateTime.Now is false when it is null.
        /// </summary>
        public DateTime? VerificationExpiry
        {
            get
            {
                return m_VerificationExpiry;
            }
            set
            {
                m_VerificationExpiry = value;
                OnPropertyChanged("VerificationExpiry");
            }
        }

        /// <summary>
        /// Maps to customeruser.Attempts
        /// </summary>
        private int m_Attempts;
        /// <summary>
        /// No bounds. Attempts++ calls the getter and then the setter, so from 2 it stores 3 and
        /// raises one Attempts notification. At int.MaxValue, an unchecked increment wraps to
        /// int.MinValue.
        /// </summary>
        public int Attempts
        {
            get
            {
                return m_Attempts;
            }
            set
            {
                m_Attempts = value;
                OnPropertyChanged("Attempts");
            }
        }

        /// <summary>
        /// Maps to customeruser.Active
        /// </summary>
        private bool m_Active;
        /// <summary>
        /// Starts false until assigned and is independent of GroupActive; the class never combines
        /// the two.
        /// </summary>
        public bool Active
        {
            get
            {
                return m_Active;
            }
            set
            {
                m_Active = value;
                OnPropertyChanged("Active");
            }
        }

        /// <summary>
        /// Maps to customeruser.GroupName
        /// </summary>
        private string m_GroupName;
        public string GroupName
        {
            get
            {
                return m_GroupName;
            }
            set
            {
                m_GroupName = value;
                OnPropertyChanged("GroupName");
            }
        }

        /// <summary>
        /// Maps to customeruser.GroupActive
        /// </summary>
        private bool m_GroupActive;
        /// <summary>
        /// Describes the group, not the user, yet is stored and notified on this object like any
        /// user field.
        /// </summary>
        public bool GroupActive
        {
            get
            {
                return m_GroupActive;
            }
            set
            {
                m_GroupActive = value;
                OnPropertyChanged("GroupActive");
            }
        }
    }
}
