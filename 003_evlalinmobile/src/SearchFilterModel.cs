/*
 * Holds work-order search criteria for binding. These are a date range switch and dates, account
 * number, customer name, tech, team, per-status selections and a hidden-customer flag. Each setter
 * raises a change notification named after its property. The class only stores these choices and
 * does not apply them itself.
 */
using Xamarin.Forms;

namespace evlalin.mobile
{
	public class SearchFilterModel : BaseModel
	{
		/// <summary>
		/// Both dates default to the day the model is created, and the date range starts switched
		/// off.
		/// </summary>
		private System.DateTime m_fromDate = System.DateTime.Today;
		private System.DateTime m_toDate = System.DateTime.Today;
		private string m_accountNumber = "";
		private string m_customerName = "";
		private bool m_useDateRange = false;
		/// <summary>
		/// Tech and Team hold whole user and team entities rather than IDs and start null.
		/// </summary>
		private eUser m_tech = null;
		private eTeam m_team = null;
		/// <summary>
		/// By default entered, assigned, dispatched and arrived are selected and completed is not.
		/// </summary>
		private bool m_enteredSelected = true;
		private bool m_assignedselected = true;
		private bool m_dispatchedSelected = true;
		private bool m_arrivedSelected = true;
		private bool m_completedSelected = false;
		/// <summary>
		/// Hidden customers start excluded.
		/// </summary>
		private bool m_showHiddenCustomer = false;

		/// <summary>
		/// Every setter raises its notification even when the new value equals the old one.
		/// </summary>
		public bool UseDateRange
		{
			get { return m_useDateRange; }
			set
			{
				m_useDateRange = value;
				NotifyPropertyChanged("UseDateRange");
			}
		}
		/// <summary>
		/// The setters don't compare FromDate with ToDate, so either order can be stored.
		/// </summary>
		public System.DateTime FromDate
		{
			get { return m_fromDate; }
			set
			{
				m_fromDate = value;
				NotifyPropertyChanged("FromDate");
			}
		}
		public System.DateTime ToDate
		{
			get { return m_toDate; }
			set
			{
				m_toDate = value;
				NotifyPropertyChanged("ToDate");
			}
		}
		public string AccountNumber
		{
			get { return m_accountNumber; }
			set
			{
				m_accountNumber = value;
				NotifyPropertyChanged("AccountNumber");
			}
		}
		public string CustomerName
		{
			get { return m_customerName; }
			set
			{
				m_customerName = value;
				NotifyPropertyChanged("CustomerName");
			}
		}
        public eUser Tech
        {
            get { return m_tech; }
            set
            {
                m_tech = value;
                NotifyPropertyChanged("Tech");
            }
        }
        public eTeam Team
        {
            get { return m_team; }
            set
            {
                m_team = value;
                NotifyPropertyChanged("Team");
            }
        }
        public bool EnteredSelected
		{
			get { return m_enteredSelected; }
			set
			{
				m_enteredSelected = value;
				NotifyPropertyChanged("EnteredSelected");
			}
		}
		public bool AssignedSelected
		{
			get { return m_assignedselected; }
			set
			{
				m_assignedselected = value;
				NotifyPropertyChanged("AssignedSelected");
			}
		}
		public bool DispatchedSelected
		{
			get { return m_dispatchedSelected; }
			set
			{
				m_dispatchedSelected = value;
				NotifyPropertyChanged("DispatchedSelected");
			}
		}
		public bool ArrivedSelected
		{
			get { return m_arrivedSelected; }
			set
			{
				m_arrivedSelected = value;
				NotifyPropertyChanged("ArrivedSelected");
			}
		}
		public bool CompletedSelected
		{
			get { return m_completedSelected; }
			set
			{
				m_completedSelected = value;
				NotifyPropertyChanged("CompletedSelected");
			}
		}
		public bool ShowHiddenCustomer
		{
			get { return m_showHiddenCustomer; }
			set
			{
				m_showHiddenCustomer = value;
				NotifyPropertyChanged("ShowHiddenCustomer");
			}
		}
	}
}
