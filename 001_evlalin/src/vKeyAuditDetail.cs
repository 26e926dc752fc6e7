/*
 * Holds one detail line of a key audit, with counts of key rings and fobs, a week total and a key
 * type, as properties that notify on change. Each setter stores its int or string value and raises
 * PropertyChanged with the property's name.
 */
namespace evlalin
{
    public class vKeyAuditDetail : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// event that we can connect to if we want to be notified when something changes
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // creates the event invocator
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // This check skips raising the event when nothing is subscribed, so the object can be
            // filled in before binding.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

		/// <summary>
		/// KeyAuditID is only an int copy of the parent audit's ID. Nothing here checks that such
		/// an audit exists.
		/// </summary>
		private int m_KeyAuditID;
		private int m_KeyTypeID;
		private int m_NumberOfKeyRing;
		private int m_NumberOfFob;
		private int m_WeekTotal;
		private string m_KeyTypeName;

		public int KeyAuditID
		{
			get { return m_KeyAuditID; }
            set
            {
                m_KeyAuditID = value;
                OnPropertyChanged("KeyAuditID");
            }
		}

		public int KeyTypeID
		{
			get { return m_KeyTypeID; }
            set
            {
                m_KeyTypeID = value;
                OnPropertyChanged("KeyTypeID");
            }
		}

		public int NumberOfKeyRing
		{
			get { return m_NumberOfKeyRing; }
            set
            {
                m_NumberOfKeyRing = value;
                OnPropertyChanged("NumberOfKeyRing");
            }
		}

		public int NumberOfFob
		{
			get { return m_NumberOfFob; }
            set
            {
                m_NumberOfFob = value;
                OnPropertyChanged("NumberOfFob");
            }
		}

		/// <summary>
		/// WeekTotal is stored as assigned and is not computed here. Setting NumberOfKeyRing to 3
		/// and NumberOfFob to 2 leaves WeekTotal at whatever it held before, 0 on a new object.
		/// </summary>
		public int WeekTotal
		{
			get { return m_WeekTotal; }
            set
            {
                m_WeekTotal = value;
                OnPropertyChanged("WeekTotal");
            }
		}

		public string KeyTypeName
		{
			get { return m_KeyTypeName; }
            set
            {
                m_KeyTypeName = value;
                OnPropertyChanged("KeyTypeName");
            }
		}


	}
}
