/*
 * Holds an ID marked with the PrimaryKey attribute and a name, raising PropertyChanged after each
 * value is stored; the name starts as an empty string rather than null.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSoftwareGroup : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_SoftwareGroupID;
        [PrimaryKey]
        public int SoftwareGroupID
        {
            get { return m_SoftwareGroupID; }
            set 
            { 
                m_SoftwareGroupID = value;
                OnPropertyChanged("SoftwareGroupID");
            }
        }

        private string m_SoftwareGroup;
        public string SoftwareGroup
        {
            get { return m_SoftwareGroup; }
            set 
            { 
                m_SoftwareGroup = value;
                OnPropertyChanged("SoftwareGroup");
            }
        }


        /// <summary>
        /// Sets the name through its property, so OnPropertyChanged runs, but no handler can be
        /// attached during construction and nothing is raised.
        /// </summary>
        public eSoftwareGroup()
        {
            SoftwareGroup = string.Empty;
        }
    }
}
