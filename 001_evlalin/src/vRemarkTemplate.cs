/*
 * Holds a named text template with its RemarkTemplateID, plus the UserID and UserName stored
 * alongside it. It raises PropertyChanged with the property's name after each assignment so bound
 * views can refresh.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace evlalin
{
    public class vRemarkTemplate : INotifyPropertyChanged
    {
         private int m_RemarkTemplateID = 0;
        private string m_TemplateName = default(string);
        /// <summary>
        /// Template holds the text exactly as given; no placeholders are parsed or substituted
        /// here.
        /// </summary>
        private string m_Template = default(string);
        private int m_UserID = 0;
        private string m_UserName = default(string);
         
        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skipping the raise when PropertyChanged is null lets an unbound template be filled
        /// without handlers.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        
        public int RemarkTemplateID
        {
            get { return m_RemarkTemplateID; }
            set
            {
                m_RemarkTemplateID = value;
                OnPropertyChanged("RemarkTemplateID");
            }
        }
        
        
        public string TemplateName
        {
            get { return m_TemplateName; }
            set
            {
                // Renaming through this setter notifies "TemplateName" even if the text is
                // unchanged.
                m_TemplateName = value;
                OnPropertyChanged("TemplateName");
            }
        }
        
        
        public string Template
        {
            get { return m_Template; }
            set
            {
                m_Template = value;
                OnPropertyChanged("Template");
            }
        }
        
        
        public int UserID
        {
            get { return m_UserID; }
            set
            {
                // UserID and UserName are independent, so changing one leaves the other as it was.
                m_UserID = value;
                OnPropertyChanged("UserID");
            }
        }
        
        
        public string UserName
        {
            get { return m_UserName; }
            set
            {
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
        }
    }
}
