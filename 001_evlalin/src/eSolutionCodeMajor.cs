/*
 * Holds one major code entry with its own ID, an SCTypeID int, a code string and a description,
 * each a property that raises PropertyChanged after storing the value. Only SCMajorID carries the
 * PrimaryKey attribute; SCTypeID is an ordinary int that starts at zero. The constructor replaces
 * the null defaults of Code and Description with empty strings.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSolutionCodeMajor : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_SCMajorID;
        [PrimaryKey]
        public int SCMajorID
        {
            get { return m_SCMajorID; }
            set 
            { 
                m_SCMajorID = value;
                OnPropertyChanged("SCMajorID");
            }
        }

        private int m_SCTypeID;
        public int SCTypeID
        {
            get { return m_SCTypeID; }
            set 
            { 
                m_SCTypeID = value;
                OnPropertyChanged("SCTypeID");
            }
        }

        /// <summary>
        /// No trimming, length or uniqueness check is made here; any string, including null, is
        /// stored and announced.
        /// </summary>
        private string m_Code;
        public string Code
        {
            get { return m_Code; }
            set 
            { 
                m_Code = value;
                OnPropertyChanged("Code");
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


        public eSolutionCodeMajor()
        {
            Code = string.Empty;
            Description = string.Empty;
        }
    }
}
