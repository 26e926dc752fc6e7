/*
 * Extends vWorkOrderLine with travel, site and total time values that notify listeners through
 * OnPropertyChanged when set.
 */
namespace evlalin
{
    public class TechActivty : vWorkOrderLine
    {
        #region Propreties Declaration
        private double m_travelTime { get; set; }
        private double m_siteTime{ get; set; }
        private double m_totalTime { get; set; }

        public double TravelTime
        {
            get
            {
                return m_travelTime;
            }
            set
            {
                m_travelTime = value;
                OnPropertyChanged("TravelTime");
            }
        }
        public double SiteTime
        {
            get
            {
                return m_siteTime;
            }
            set
            {
                m_siteTime = value;
                OnPropertyChanged("SiteTime");
            }
        }
        /// <summary>
        /// TotalTime is stored on its own, not computed from TravelTime and SiteTime, so whoever
        /// fills this object must set it. Changing the other two leaves it as it was.
        /// </summary>
        public double TotalTime
        {
            get
            {
                return m_totalTime;
            }
            set
            {
                m_totalTime = value;
                OnPropertyChanged("TotalTime");
            }
        }



        #endregion

    }
}
