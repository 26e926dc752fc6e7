/*
 * Extends store information with summary values: the software name, work-order count, total
 * revenue and an optional start date. Each setter stores the value and raises a change
 * notification.
 */
using System;

namespace evlalin
{
    public class StoreSumInfo : vStoreInfo 
    {
        private int m_NumberOfWO;
        private decimal m_TotalRevenue;
        private DateTime? m_StartDate;
        /// <summary>
        /// Starts as an empty string, so Software is not null until it is set.
        /// </summary>
        private string m_Software = "";

        public string Software {
             get => m_Software;
             set { m_Software = value; OnPropertyChanged(); } 
        }
        
        public int NumberOfWO {
             get => m_NumberOfWO;
             set { m_NumberOfWO = value; OnPropertyChanged(); } 
        }
        public decimal TotalRevenue
        {
            get => m_TotalRevenue;
            set { m_TotalRevenue = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Nullable, so a store with no known start date keeps null.
        /// </summary>
        public DateTime? StartDate
        {
            get => m_StartDate;
            set { m_StartDate = value; OnPropertyChanged(); }
        }
       
    }
}
