/*
 * Holds one minor code entry: an SCMinorID marked PrimaryKey, an SCTypeID int, a code and a
 * description, each raising PropertyChanged after its value is stored. It has the same shape as
 * the major code class but keeps its own copy of the event plumbing, so changing one class does
 * not affect the other. The constructor turns both strings from null into empty strings.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSolutionCodeMinor : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_SCMinorID;
        [PrimaryKey]
        public int SCMinorID
        {
            get { return m_SCMinorID; }
            set 
            { 
                m_SCMinorID = value;
                OnPropertyChanged("SCMinorID");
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
        /// Setting Code to null after construction is allowed and raises the event like any other
        /// value.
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


        public eSolutionCodeMinor()
        {
            Code = string.Empty;
            Description = string.Empty;
        }
    }
}
