/*
 * Holds one email template: an integer key, an action text, a subject and an email body, raising
 * PropertyChanged with the property name after each assignment.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eNotificationTemplate : INotifyPropertyChanged
	{
        private int m_NotificationTemplateID;
        private string m_Action;
        private string m_Subject;
        private string m_EmailContent;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Handlers run synchronously inside the setter, after the new value is stored.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [PrimaryKey]
        public int NotificationTemplateID
        {
            get { return m_NotificationTemplateID; }
            set
            {
                m_NotificationTemplateID = value;
                this.OnPropertyChanged("NotificationTemplateID");
            }
        }
        /// <summary>
        /// Action is free text; nothing here checks it against any list of actions.
        /// </summary>
        public string Action
        {
            get { return m_Action; }
            set
            {
                m_Action = value;
                this.OnPropertyChanged("Action");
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
        /// <summary>
        /// The body is stored exactly as given; any placeholders in it are not filled in by this
        /// class.
        /// </summary>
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
		/// All three strings start empty, and NotificationTemplateID starts at 0.
		/// </summary>
		public eNotificationTemplate()
        {
            this.Action = string.Empty;
            this.Subject = string.Empty;
            this.EmailContent = string.Empty;
        }

	}
}
