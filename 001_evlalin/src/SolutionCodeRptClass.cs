/*
 * Extends vWorkOrderLine with an hours value and a severity description for reporting. Each setter
 * stores the value and then calls the inherited OnPropertyChanged with the property's own name.
 */
namespace evlalin
{
    public class SolutionCodeRptClass : vWorkOrderLine
    {
        #region Propreties Declaration
        private double m_hours { get; set; }
        private string m_severityDesc { get; set; }

        public double Hours
        {
            get
            {
                return m_hours;
            }
            set
            {
                m_hours = value;
                OnPropertyChanged("Hours");
            }
        }
        public string SeverityDesc
        {
            get
            {
                return m_severityDesc;
            }
            set
            {
                m_severityDesc = value;
                OnPropertyChanged("SeverityDesc");
            }
        }  



        #endregion

    }
}
