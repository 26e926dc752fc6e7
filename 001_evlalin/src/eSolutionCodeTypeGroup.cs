/*
 * Holds an SCTypeGroupID marked PrimaryKey and a description; each setter stores the value and
 * then raises PropertyChanged with the property's name.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSolutionCodeTypeGroup : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_SCTypeGroupID;
        [PrimaryKey]
        public int SCTypeGroupID
        {
            get { return m_SCTypeGroupID; }
            set 
            { 
                m_SCTypeGroupID = value;
                OnPropertyChanged("SCTypeGroupID");
            }
        }

        /// <summary>
        /// Any string, including null, can be assigned later; nothing here restores the empty
        /// default.
        /// </summary>
        private string m_Description;
        public string Description
        {
            get { return m_Description; }
            set 
            { 
                m_Description = value;
                OnPropertyChanged("Description");
            }
        }


        /// <summary>
        /// Leaves SCTypeGroupID at zero and only replaces the null description with an empty
        /// string.
        /// </summary>
        public eSolutionCodeTypeGroup()
        {
            Description = string.Empty;
        }
    }
}
