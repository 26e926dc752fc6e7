/*
 * Holds one period record keyed by ContractID, RevisionNumber and PeriodNumber, all marked
 * PrimaryKey, with nullable Start and End dates. There is no constructor, so a new instance has
 * all three keys at 0 and both dates null. Each setter raises PropertyChanged after storing its
 * value.
 */
using System;

namespace evlalin
{
    public class eContractPeriod: System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
            }
        }
        private int m_ContractID;
        private int m_RevisionNumber;
        private int m_PeriodNumber;
        /// <summary>
        /// Start and End are set separately and never compared, so an End earlier than Start, or
        /// one date set without the other, is stored as given.
        /// </summary>
        private DateTime? m_Start;
        private DateTime? m_End;
        [PrimaryKey]
        public int ContractID
        {
            get
            {
                return this.m_ContractID;
            }
            set
            {
                m_ContractID = value;
                this.OnPropertyChanged ("ContractID");
            }
        }
        [PrimaryKey]
        public int RevisionNumber
        {
            get
            {
                return this.m_RevisionNumber;
            }
            set
            {
                m_RevisionNumber = value;
                this.OnPropertyChanged ("RevisionNumber");
            }
        }
        [PrimaryKey]
        public int PeriodNumber
        {
            get
            {
                return this.m_PeriodNumber;
            }
            set
            {
                // Period numbers are plain ints with no sequencing; gaps or duplicates within a
                // revision are not detected here.
                m_PeriodNumber = value;
                this.OnPropertyChanged ("PeriodNumber");
            }
        }
        public DateTime? Start
        {
            get
            {
                return this.m_Start;
            }
            set
            {
                m_Start = value;
                this.OnPropertyChanged ("Start");
            }
        }
        public DateTime? End
        {
            get
            {
                return this.m_End;
            }
            set
            {
                m_End = value;
                this.OnPropertyChanged ("End");
            }
        }
    }
}
