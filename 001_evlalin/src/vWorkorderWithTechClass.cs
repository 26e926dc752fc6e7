/*
 * Extends a work-order view row with a technicians string whose setter raises a change
 * notification.
 */
using System.Runtime.CompilerServices;

namespace evlalin
{
    public class vWorkorderWithTechClass: vWorkOrder
    {
        private string m_technicians;
        public string Technicians
        {
            get => m_technicians;
            set { m_technicians = value; OnPropertyChanged();  }
        }
    }
}
