/*
 * Holds the settings of one billing group: a description, an export interface name, travel and
 * labor rates with their minimums and rounding units, an appearance delay, and auto-billing
 * options. Each setter stores the value and then raises PropertyChanged with the matching property
 * name. The class only stores these values; it applies none of the rates, minimums or delays
 * itself.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eBillingGroup : INotifyPropertyChanged
	{
		#region Private Members

		/// <summary>
		/// eBillingBatch and eBillingGroupUser each hold an int of this same name.
		/// </summary>
		private int m_BillingGroupID;
		private string m_Description;
		/// <summary>
		/// Plain text; nothing here checks it against a list of interfaces.
		/// </summary>
		private string m_ExportInterface;
		private decimal m_TravelRate;
		private decimal m_ReturnTravelRate;
		private decimal m_LaborRate;
		private decimal m_AfterHourLaborRate;
		/// <summary>
		/// Minimums are whole numbers of minutes and rounding units are ints; no range is enforced,
		/// so 0 or negative values are stored as given.
		/// </summary>
		private int m_MinTravelMinutes;
		private int m_MinLaborMinutes;
		private int m_TravelRoundingUnit;
		private int m_LaborRoundingUnit;
		/// <summary>
		/// AppearanceDelayHours and AutoDelayHours are hour counts held as ints and stored without
		/// checks.
		/// </summary>
		private int m_AppearanceDelayHours;
		/// <summary>
		/// Defaults to false, so a new group does not have auto-billing switched on until it is
		/// set.
		/// </summary>
		private bool m_AutoBilling;
		private int m_AutoDelayHours;
		private int m_AutoDisqualifyingLaborThreshold;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Public Accessors

		[PrimaryKey]
		public int BillingGroupID
		{
			get
			{
				return m_BillingGroupID;
			}
			set
			{
				m_BillingGroupID = value;
				OnPropertyChanged("BillingGroupID");
			}
		}

		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
				OnPropertyChanged("Description");
			}
		}

		public string ExportInterface
		{
			get
			{
				return m_ExportInterface;
			}
			set
			{
				m_ExportInterface = value;
				OnPropertyChanged("ExportInterface");
			}
		}

		public decimal TravelRate
		{
			get
			{
				return m_TravelRate;
			}
			set
			{
				m_TravelRate = value;
				OnPropertyChanged("TravelRate");
			}
		}

		public decimal ReturnTravelRate
		{
			get
			{
				return m_ReturnTravelRate;
			}
			set
			{
				m_ReturnTravelRate = value;
				OnPropertyChanged("ReturnTravelRate");
			}
		}

		public decimal LaborRate
		{
			get
			{
				return m_LaborRate;
			}
			set
			{
				m_LaborRate = value;
				OnPropertyChanged("LaborRate");
			}
		}

		public decimal AfterHourLaborRate
		{
			get
			{
				return m_AfterHourLaborRate;
			}
			set
			{
				m_AfterHourLaborRate = value;
				OnPropertyChanged("AfterHourLaborRate");
			}
		}

		public int MinTravelMinutes
		{
			get
			{
				return m_MinTravelMinutes;
			}
			set
			{
				m_MinTravelMinutes = value;
				OnPropertyChanged("MinTravelMinutes");
			}
		}

		public int MinLaborMinutes
		{
			get
			{
				return m_MinLaborMinutes;
			}
			set
			{
				m_MinLaborMinutes = value;
				OnPropertyChanged("MinLaborMinutes");
			}
		}

		public int TravelRoundingUnit
		{
			get
			{
				return m_TravelRoundingUnit;
			}
			set
			{
				m_TravelRoundingUnit = value;
				OnPropertyChanged("TravelRoundingUnit");
			}
		}

		public int LaborRoundingUnit
		{
			get
			{
				return m_LaborRoundingUnit;
			}
			set
			{
				m_LaborRoundingUnit = value;
				OnPropertyChanged("LaborRoundingUnit");
			}
		}

		public int AppearanceDelayHours
		{
			get
			{
				return m_AppearanceDelayHours;
			}
			set
			{
				m_AppearanceDelayHours = value;
				OnPropertyChanged("AppearanceDelayHours");
			}
		}

		public bool AutoBilling
		{
			get
			{
				return m_AutoBilling;
			}
			set
			{
				m_AutoBilling = value;
				OnPropertyChanged("AutoBilling");
			}
		}

		public int AutoDelayHours
		{
			get
			{
				return m_AutoDelayHours;
			}
			set
			{
				m_AutoDelayHours = value;
				OnPropertyChanged("AutoDelayHours");
			}
		}

		public int AutoDisqualifyingLaborThreshold
		{
			get
			{
				return m_AutoDisqualifyingLaborThreshold;
			}
			set
			{
				m_AutoDisqualifyingLaborThreshold = value;
				OnPropertyChanged("AutoDisqualifyingLaborThreshold");
			}
		}
		#endregion

		#region eBillingGroup Method
		/// <summary>
		/// Only Description and ExportInterface are set, to empty strings; the other fields keep 0
		/// or false.
		/// </summary>
		public eBillingGroup()
		{
			this.Description = string.Empty;
			this.ExportInterface = string.Empty;
		}
		#endregion
	}
}
