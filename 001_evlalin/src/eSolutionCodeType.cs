/*
 * Holds an SCTypeID marked PrimaryKey and a description, raising PropertyChanged after each
 * assignment; the constructor starts the description as an empty string.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSolutionCodeType : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes handlers only when at least one is attached, passing the property name exactly
        /// as the setter spells it, so listeners that filter by name must match that spelling.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_SCTypeID;
        [PrimaryKey]
        public int SCTypeID
        {
            get { return m_SCTypeID; }
            set 
            { 
                m_SCTypeID = value;
                OnPropertyChanged("SCTypeID");
            }
        }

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


        public eSolutionCodeType()
        {
            Description = string.Empty;
        }
    }
}
