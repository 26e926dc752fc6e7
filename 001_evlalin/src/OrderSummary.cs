/*
 * Extends a work-order view row with travel, duration and return-travel times, a contract flag and
 * a last remark. Each setter raises a change notification, and the three Desc properties show the
 * minute values as formatted durations.
 */
using System;
using System.Runtime.CompilerServices;


namespace evlalin
{
    public class OrderSummary : vWorkOrder
    {
        private bool m_HasContract;
        /// <summary>
        /// Backing members are private auto-properties; the minute values are read back as whole
        /// minutes by the Desc properties.
        /// </summary>
        private int m_Travel { get; set; }

        public int Travel
        {
            get => m_Travel;
            set { m_Travel = value; OnPropertyChanged(); }
        }
        private int m_Duration { get; set; }

        public int Duration
        {
            get => m_Duration;
            set { m_Duration = value; OnPropertyChanged(); }
        }
        private int m_ReturnTravel { get; set; }


        public int ReturnTravel
        {
            get => m_ReturnTravel;
            set { m_ReturnTravel = value; OnPropertyChanged(); }
        }

        public bool HasContract
        {
            get => m_HasContract;
            set { m_HasContract = value; OnPropertyChanged(); }
        }

        private string m_LastRemark { get; set; }

        public string LastRemark
        {
            get => m_LastRemark;
            set
            {
                m_LastRemark = value;
                OnPropertyChanged();
            }
        }
       

        /// <summary>
        /// The stored value is taken as minutes, so 90 becomes a TimeSpan of 1:30 before ToDisplay
        /// formats it.
        /// </summary>
        public string DurationDesc { get => TimeSpan.FromMinutes(m_Duration).ToDisplay(); }

        public string TravelDesc { get => TimeSpan.FromMinutes(m_Travel).ToDisplay(); }
        public string ReturnTravelDesc { get => TimeSpan.FromMinutes(m_ReturnTravel).ToDisplay();  }
    }
}
