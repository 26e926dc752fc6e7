/*
 * Extends vInventory with a serial-number text, a total quantity and a warning status. Each raises
 * OnPropertyChanged with its own property name when set.
 */
namespace evlalin
{
    public class vInventorySnClass : vInventory
    {
        #region Propreties Declaration

        private string m_serialNumbers { get; set; }

        /// <summary>
        /// A plain field rather than an auto-property like its neighbours, so TotalQtyWithSub reads
        /// 0 until it is set.
        /// </summary>
        private int m_totalQtyWithSub;
        private string m_warningStatus { get; set; }


        public string SerialNumbers
		{
			get
			{
				return m_serialNumbers;
			}
			set
			{
				m_serialNumbers = value;
				OnPropertyChanged("SerialNumbers");
			}
		}
		public int TotalQtyWithSub
		{
			get
			{
				return m_totalQtyWithSub;
			}
			set
			{
				m_totalQtyWithSub = value;
				OnPropertyChanged("TotalQtyWithSub");
			}
		}

		public string WarningStatus
		{
			get
			{
				return m_warningStatus;
			}
			set
			{
				m_warningStatus = value;
				OnPropertyChanged("WarningStatus");
			}
		}


        #endregion

    }
}
