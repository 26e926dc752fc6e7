using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Holds a named text template with a numeric RemarkTemplateID, which is the PrimaryKey member,
    /// and a UserID. Setters store values and raise PropertyChanged with the property name, even
    /// for unchanged values.
    /// </summary>
    public class eRemarkTemplate : INotifyPropertyChanged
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


		private int m_RemarkTemplateID;
		[PrimaryKey]
		public int RemarkTemplateID 
		{
			get { return m_RemarkTemplateID;}
			set 
			{
				m_RemarkTemplateID = value;
				OnPropertyChanged("RemarkTemplateID");
			}
		}

		private string m_TemplateName;
		public string TemplateName 
		{
			get { return m_TemplateName;}
			set 
			{
				m_TemplateName = value;
				OnPropertyChanged("TemplateName");
			}
		}

		private string m_Template;
		public string Template 
		{
			get { return m_Template;}
			set 
			{
				m_Template = value;
				OnPropertyChanged("Template");
			}
		}

		/// <summary>
		/// UserID is an int that defaults to 0 because the constructor leaves it unset.
		/// </summary>
		private int m_UserID;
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
		/// TemplateName and Template start as String.Empty; RemarkTemplateID starts at 0.
		/// </summary>
		public eRemarkTemplate()
		{
			TemplateName = String.Empty;
			Template = String.Empty;
		}
	}
}
