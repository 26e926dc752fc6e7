/*
 * Holds one zone of an eSla record, keyed by SlaID and SlaZoneID together, with a name, a start
 * and end distance, and a decimal TMRate. Setters store values and raise PropertyChanged. Nothing
 * here checks that DistanceStart is below DistanceEnd, or that zones sharing an SlaID do not
 * overlap.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eSlaZone : INotifyPropertyChanged
    {
        // Fields
        private int m_SlaID;
        private int m_SlaZoneID;
        private string m_SlaZoneName;
        /// <summary>
        /// Distances are whole-number ints. Whether a range end is inclusive is not decided here,
        /// so a distance equal to one zone's DistanceEnd and another's DistanceStart is resolved by
        /// the code that compares them.
        /// </summary>
        private int m_DistanceStart;
        private int m_DistanceEnd;
        /// <summary>
        /// TMRate is decimal and defaults to 0; any value, including negative, is accepted.
        /// </summary>
        private decimal m_TMRate;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eSlaZone()
        {
            this.SlaZoneName = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public int SlaID
        {
            get
            {
                return m_SlaID;
            }
            set
            {
                m_SlaID = value;

                OnPropertyChanged("SlaID");
            }
        }

        /// <summary>
        /// SlaZoneID is unique only together with SlaID, so zone 1 can exist under every SlaID.
        /// </summary>
        [PrimaryKey]
        public int SlaZoneID
        {
            get
            {
                return m_SlaZoneID;
            }
            set
            {
                m_SlaZoneID = value;

                OnPropertyChanged("SlaZoneID");
            }
        }

        public string SlaZoneName
        {
            get
            {
                return m_SlaZoneName;
            }
            set
            {
                m_SlaZoneName = value;

                OnPropertyChanged("SlaZoneName");
            }
        }

        public int DistanceStart
        {
            get
            {
                return m_DistanceStart;
            }
            set
            {
                m_DistanceStart = value;

                OnPropertyChanged("DistanceStart");
            }
        }

        public int DistanceEnd
        {
            get
            {
                return m_DistanceEnd;
            }
            set
            {
                m_DistanceEnd = value;

                OnPropertyChanged("DistanceEnd");
            }
        }

        public decimal TMRate
        {
            get
            {
                return m_TMRate;
            }
            set
            {
                m_TMRate = value;

                OnPropertyChanged("TMRate");
            }
        }
    }
}
