/*
 * Holds one notification setting row: a charge account number, account number, store list, work
 * order id, action list, numeric severity, recipient and CC email texts, and an email subject and
 * body. Every setter stores its value and then raises PropertyChanged with its own property name.
 * The constructor sets all eight string properties to empty, leaving NotificationSettingID,
 * WorkOrderID and Severity at 0. eNotificationSettingTarget uses NotificationSettingID as one of
 * its two PrimaryKey-marked fields.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eNotificationSetting : INotifyPropertyChanged
	{
        private int m_NotificationSettingID;
        /// <summary>
        /// Account numbers are strings, so leading zeros are kept.
        /// </summary>
        private string m_ChargeAccountNumber;
        private string m_AccountNumber;
        /// <summary>
        /// StoreList, ActionList, Emails and CCEmails are each one string; any separators inside
        /// them are left as given, and nothing here splits them.
        /// </summary>
        private string m_StoreList;
        private int m_WorkOrderID;
        private string m_ActionList;
        /// <summary>
        /// Severity is an integer here, while eLogEntry keeps its Severity as text.
        /// </summary>
        private int m_Severity;
        private string m_Emails;
        private string m_CCEmails;
        private string m_Subject;
        /// <summary>
        /// EmailContent, like Subject, is stored as given; eNotificationTemplate uses the same pair
        /// of names, but nothing here copies between them.
        /// </summary>
        private string m_EmailContent;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [PrimaryKey]
        public int NotificationSettingID
        {
            get { return m_NotificationSettingID; }
            set
            {
                m_NotificationSettingID = value;
                this.OnPropertyChanged("NotificationSettingID");
            }
        }
        public string ChargeAccountNumber
        {
            get { return m_ChargeAccountNumber; }
            set
            {
                m_ChargeAccountNumber = value;
                this.OnPropertyChanged("ChargeAccountNumber");
            }
        }
        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set
            {
                m_AccountNumber = value;
                this.OnPropertyChanged("AccountNumber");
            }
        }
        public string StoreList
        {
            get { return m_StoreList; }
            set
            {
                m_StoreList = value;
                this.OnPropertyChanged("StoreList");
            }
        }
        /// <summary>
        /// WorkOrderID is an integer starting at 0, unlike the string account numbers beside it.
        /// </summary>
        public int WorkOrderID
        {
            get { return m_WorkOrderID; }
            set
            {
                m_WorkOrderID = value;
                this.OnPropertyChanged("WorkOrderID");
            }
        }
        public string ActionList
        {
            get { return m_ActionList; }
            set
            {
                m_ActionList = value;
                this.OnPropertyChanged("ActionList");
            }
        }
        public int Severity
        {
            get { return m_Severity; }
            set
            {
                m_Severity = value;
                this.OnPropertyChanged("Severity");
            }
        }
        public string Emails
        {
            get { return m_Emails; }
            set
            {
                m_Emails = value;
                this.OnPropertyChanged("Emails");
            }
        }
        public string CCEmails
        {
            get { return m_CCEmails; }
            set
            {
                m_CCEmails = value;
                this.OnPropertyChanged("CCEmails");
            }
        }
        public string Subject
        {
            get { return m_Subject; }
            set
            {
                m_Subject = value;
                this.OnPropertyChanged("Subject");
            }
        }
        public string EmailContent
        {
            get { return m_EmailContent; }
            set
            {
                m_EmailContent = value;
                this.OnPropertyChanged("EmailContent");
            }
        }
		/// <summary>
		/// These strings are set before any handler can subscribe, so the assignments raise
		/// nothing.
		/// </summary>
		public eNotificationSetting()
        {
            this.ChargeAccountNumber = string.Empty;
            this.AccountNumber = string.Empty;
            this.StoreList = string.Empty;
            this.ActionList = string.Empty;
            this.Emails = string.Empty;
            this.CCEmails = string.Empty;
            this.Subject = string.Empty;
            this.EmailContent = string.Empty;
        }

	}
}
