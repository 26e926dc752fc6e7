/*
 * Holds one key type's figures for binding: ID, name, key ring count, fob count and week total.
 * Each setter stores the value, then calls BaseModel's NotifyPropertyChanged with that property's
 * name.
 */
namespace evlalin.mobile
{
    public class KeyDetail : BaseModel
    {
        private int m_keyTypeID = 0;
        private int m_numberOfKeyRing = 0;
        private int m_numberOfFob = 0;
        private int m_weekTotal = 0;

        public int KeyTypeID
        {
            get
            {
                return m_keyTypeID;
            }
            set
            {
                // The value is stored before notifying, so a handler that reads the property sees
                // the new value; the call runs even when the value is unchanged.
                m_keyTypeID = value;
                NotifyPropertyChanged("KeyTypeID");
            }
        }

        public string KeyTypeName
        {
            get
            {
                return m_keyTypeName;
            }
            set
            {
                m_keyTypeName = value;
                NotifyPropertyChanged("KeyTypeName");
            }
        }

        public int NumberOfKeyRing
        {
            get
            {
                return m_numberOfKeyRing;
            }
            set
            {
                m_numberOfKeyRing = value;
                NotifyPropertyChanged("NumberOfKeyRing");
            }
        }

        public int NumberOfFob
        {
            get
            {
                return m_numberOfFob;
            }
            set
            {
                m_numberOfFob = value;
                NotifyPropertyChanged("NumberOfFob");
            }
        }

        public int WeekTotal
        {
            get
            {
                return m_weekTotal;
            }
            set
            {
                m_weekTotal = value;
                NotifyPropertyChanged("WeekTotal");
            }
        }
        /// <summary>
        /// Starts as an empty string, so KeyTypeName returns "" rather than null until it is set.
        /// </summary>
        string m_keyTypeName { get; set; } = "";
    }
}
