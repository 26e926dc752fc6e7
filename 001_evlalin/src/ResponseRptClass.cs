/*
 * Extends vWorkOrderLine with four double time totals and a lateness flag for reporting. Each
 * setter stores the value and then calls the inherited OnPropertyChanged with that property's
 * name.
 */
namespace evlalin
{
    public class ResponseRptClass : vWorkOrderLine
    {
        #region Propreties Declaration

        /// <summary>
        /// Private auto-properties serve as backing storage. Only the public wrappers below raise
        /// notifications, so write through those wrappers when listeners must be told.
        /// </summary>
        private double m_totalResponseTime { get; set; }
        private double m_totalDurationTime { get; set; }
        private double m_totalTravelTime { get; set; }
        private double m_totalReturnTravelTime { get; set; }
        private bool m_isLate { get; set; }

        public double TotalResponseTime
        {
            get
            {
                return m_totalResponseTime;
            }
            set
            {
                m_totalResponseTime = value;
                // The string passed is the property's own name, so renaming the property means
                // changing this string too. The call is made on every set, even when the value is
                // unchanged.
                OnPropertyChanged("TotalResponseTime");

            }
        }
        public double TotalDurationTime
        {
            get
            {
                return m_totalDurationTime;
            }
            set
            {
                m_totalDurationTime = value;
                OnPropertyChanged("TotalDurationTime");

            }
        }
        public double TotalTravelTime
        {
            get
            {
                return m_totalTravelTime;
            }
            set
            {
                m_totalTravelTime = value;
                OnPropertyChanged("TotalTravelTime");

            }
        }
        public double TotalReturnTravelTime
        {
            get
            {
                return m_totalReturnTravelTime;
            }
            set
            {
                m_totalReturnTravelTime = value;
                OnPropertyChanged("TotalReturnTravelTime");

            }
        }
        /// <summary>
        /// Nothing here computes lateness from the time totals; the flag holds only what a caller
        /// last assigned, and false until then.
        /// </summary>
        public bool IsLate
        {
            get
            {
                return m_isLate;
            }
            set
            {
                m_isLate = value;
                OnPropertyChanged("IsLate");

            }
        }


        
        #endregion

    }
}
