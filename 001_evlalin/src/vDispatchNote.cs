/*
 * Holds one record of identifiers and text fields as mutable properties, and every setter stores
 * its value and then raises PropertyChanged with the property's name. Numeric members include an
 * int UserID, a double OrderPriority and an int DisplayColor, and the rest are strings. No
 * validation or derived value is computed, and a new instance holds 0, 0.0 and null until its
 * setters run.
 */
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// The class has no constructor of its own, so each field is filled through its setter, and
    /// every assignment raises a separate notification.
    /// </summary>
    public class vDispatchNote : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips raising when there are no subscribers, which avoids a NullReferenceException;
        /// otherwise passes this object and the name on. Protected virtual, so a subclass can hook
        /// every change.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
           if(PropertyChanged != null)
           {
              PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
           }
        }
        #region Properties
        #region DispatchNoteID 

        private int m_DispatchNoteID;

        public int DispatchNoteID
        {
            get => m_DispatchNoteID;
            set
            {
                m_DispatchNoteID = value;
                OnPropertyChanged("DispatchNoteID");
            }
        }
        #endregion

        #region Status 

        private string m_Status;

        /// <summary>
        /// Any string is accepted, null included; no list of allowed statuses is checked.
        /// </summary>
        public string Status
        {
            get => m_Status;
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }
        #endregion

        #region Description 

        private string m_Description;

        public string Description
        {
            get => m_Description;
            set
            {
                m_Description = value;
                OnPropertyChanged("Description");
            }
        }
        #endregion

        #region Content 

        private string m_Content;

        /// <summary>
        /// Stored as given with no length limit or trimming, so large text is held in full.
        /// </summary>
        public string Content
        {
            get => m_Content;
            set
            {
                m_Content = value;
                OnPropertyChanged("Content");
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

        #region OrderPriority 

        private double m_OrderPriority;

        /// <summary>
        /// A double rather than an int, so fractional values such as 1.5 fit, but equality
        /// comparisons on such values are subject to binary floating-point rounding.
        /// </summary>
        public double OrderPriority
        {
            get => m_OrderPriority;
            set
            {
                m_OrderPriority = value;
                OnPropertyChanged("OrderPriority");
            }
        }
        #endregion

        #region DisplayColor 

        private int m_DisplayColor;

        /// <summary>
        /// Kept as a raw int with no conversion or range check in this class.
        /// </summary>
        public int DisplayColor
        {
            get => m_DisplayColor;
            set
            {
                m_DisplayColor = value;
                OnPropertyChanged("DisplayColor");
            }
        }
        #endregion

        #region ConditionText 

        private string m_ConditionText;

        public string ConditionText
        {
            get => m_ConditionText;
            set
            {
                m_ConditionText = value;
                OnPropertyChanged("ConditionText");
            }
        }
        #endregion

        #region Visibility 

        private string m_Visibility;

        /// <summary>
        /// A string rather than a bool or enum, so any text is stored; consumers must agree on the
        /// values it carries.
        /// </summary>
        public string Visibility
        {
            get => m_Visibility;
            set
            {
                m_Visibility = value;
                OnPropertyChanged("Visibility");
            }
        }
        #endregion

        #region AssociatedAccountNumber 

        private string m_AssociatedAccountNumber;

        public string AssociatedAccountNumber
        {
            get => m_AssociatedAccountNumber;
            set
            {
                m_AssociatedAccountNumber = value;
                OnPropertyChanged("AssociatedAccountNumber");
            }
        }
        #endregion

        #region UserName 

        private string m_UserName;

        /// <summary>
        /// Set separately from UserID; nothing here keeps the two in step.
        /// </summary>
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
        #endregion
    }
}
