/*
 * Describes one software entry by ID, long and short names, a display color, an inactive flag and
 * two contract item ID strings, each held in a property that raises PropertyChanged after storing
 * its value. The constructor starts all four strings as empty strings, so readers get an empty
 * string rather than null unless a caller later assigns null. Setters accept any value with no
 * checks and no comparison against the current value.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSoftwareType : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_SoftwareID;
        [PrimaryKey]
        public int SoftwareID
        {
            get { return m_SoftwareID; }
            set 
            { 
                m_SoftwareID = value;
                OnPropertyChanged("SoftwareID");
            }
        }

        private string m_SoftwareName;
        public string SoftwareName
        {
            get { return m_SoftwareName; }
            set 
            { 
                m_SoftwareName = value;
                OnPropertyChanged("SoftwareName");
            }
        }

        private string m_SoftwareShortName;
        public string SoftwareShortName
        {
            get { return m_SoftwareShortName; }
            set 
            { 
                m_SoftwareShortName = value;
                OnPropertyChanged("SoftwareShortName");
            }
        }

        /// <summary>
        /// Stored as a plain int; nothing here splits it into color parts or checks its range.
        /// </summary>
        private int m_SoftwareDisplayColor;
        public int SoftwareDisplayColor
        {
            get { return m_SoftwareDisplayColor; }
            set 
            { 
                m_SoftwareDisplayColor = value;
                OnPropertyChanged("SoftwareDisplayColor");
            }
        }

        /// <summary>
        /// Starts false because no constructor line sets it.
        /// </summary>
        private bool m_IsInactive;
        public bool IsInactive
        {
            get { return m_IsInactive; }
            set 
            { 
                m_IsInactive = value;
                OnPropertyChanged("IsInactive");
            }
        }

        private string m_NetsuiteSWContractItemID;
        public string NetsuiteSWContractItemID
        {
            get { return m_NetsuiteSWContractItemID; }
            set 
            { 
                m_NetsuiteSWContractItemID = value;
                OnPropertyChanged("NetsuiteSWContractItemID");
            }
        }

        private string m_NetsuiteHWContractItemID;
        public string NetsuiteHWContractItemID
        {
            get { return m_NetsuiteHWContractItemID; }
            set 
            { 
                m_NetsuiteHWContractItemID = value;
                OnPropertyChanged("NetsuiteHWContractItemID");
            }
        }

        /// <summary>
        /// Each assignment goes through the property and calls OnPropertyChanged, but no handler
        /// can be subscribed yet, so no event reaches anyone.
        /// </summary>
        public eSoftwareType()
        {
            SoftwareName = string.Empty;
            SoftwareShortName = string.Empty;
            NetsuiteSWContractItemID = string.Empty;
            NetsuiteHWContractItemID = string.Empty;
        }
    }
}
