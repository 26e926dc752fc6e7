/*
 * Holds integer counts for one key type within one key audit: key rings, fobs and a week total.
 * Each count raises PropertyChanged when it is set.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eKeyAuditDetail : INotifyPropertyChanged
	{
        private int m_KeyAuditID;
        private int m_KeyTypeID;
        private int m_NumberOfKeyRing;
        private int m_NumberOfFob;
        private int m_WeekTotal;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// KeyAuditID and KeyTypeID both carry the PrimaryKey attribute, so the pair of ids, for
        /// example audit 12 with key type 3, is what those attributes mark.
        /// </summary>
        [PrimaryKey]
        public int KeyAuditID
        {
            get { return m_KeyAuditID; }
            set
            {
                m_KeyAuditID = value;
                this.OnPropertyChanged("KeyAuditID");
            }
        }
        [PrimaryKey]
        public int KeyTypeID
        {
            get { return m_KeyTypeID; }
            set
            {
                m_KeyTypeID = value;
                this.OnPropertyChanged("KeyTypeID");
            }
        }
        public int NumberOfKeyRing
        {
            get { return m_NumberOfKeyRing; }
            set
            {
                m_NumberOfKeyRing = value;
                this.OnPropertyChanged("NumberOfKeyRing");
            }
        }
        public int NumberOfFob
        {
            get { return m_NumberOfFob; }
            set
            {
                m_NumberOfFob = value;
                this.OnPropertyChanged("NumberOfFob");
            }
        }
        /// <summary>
        /// WeekTotal is stored on its own; nothing here derives it from NumberOfKeyRing and
        /// NumberOfFob, so setting either count leaves it unchanged.
        /// </summary>
        public int WeekTotal
        {
            get { return m_WeekTotal; }
            set
            {
                m_WeekTotal = value;
                this.OnPropertyChanged("WeekTotal");
            }
        }
		/// <summary>
		/// With no strings to prepare the constructor is empty, leaving every count at 0.
		/// </summary>
		public eKeyAuditDetail()
        {
            
        }

	}
}
