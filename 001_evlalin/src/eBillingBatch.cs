/*
 * Describes one billing batch: its group, description, cut-off date, creator, created and closed
 * times, work-order count, total, status, and a full set of travel and labor rates, minimums,
 * rounding units and a flat-rate option. The rate fields mirror those on eBillingGroup but are
 * separate fields, so changing one object's rates does not change the other's. Every setter stores
 * the value and then raises PropertyChanged with the property name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eBillingBatch : INotifyPropertyChanged
	{
		#region Private Members

		private int m_BillingBatchID;
		private int m_BillingGroupID;
		private string m_Description;
		/// <summary>
		/// Nullable like CreatedTime and ClosedTime, so an unset date reads as null rather than a
		/// default date.
		/// </summary>
		private DateTime? m_CutOffDate;
		private int m_UserID;
		private DateTime? m_CreatedTime;
		private DateTime? m_ClosedTime;
		/// <summary>
		/// WorkOrderCount and BillingTotal are stored as given; nothing here recomputes them from
		/// work orders.
		/// </summary>
		private int m_WorkOrderCount;
		/// <summary>
		/// Decimal rather than double, so sums such as 0.1 + 0.2 come out exactly 0.3.
		/// </summary>
		private decimal m_BillingTotal;
		private string m_Status;
		/// <summary>
		/// Rates are decimals and minutes and rounding units ints; nothing here checks that any of
		/// them is positive.
		/// </summary>
		private decimal m_TravelRate;
		private decimal m_ReturnTravelRate;
		private decimal m_LaborRate;
		private decimal m_AfterHourLaborRate;
		private int m_MinLaborMinutes;
		private int m_MinTravelMinutes;
		private int m_TravelRoundingUnit;
		private int m_LaborRoundingUnit;
		/// <summary>
		/// FlatRate is kept whether or not UseFlatRate is true; the two are set independently.
		/// </summary>
		private decimal m_FlatRate;
		private bool m_UseFlatRate;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Runs after each field update; when no handler is attached the event is not raised.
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

		/// <summary>
		/// The sole PrimaryKey property; BillingGroupID is an ordinary property here.
		/// </summary>
		[PrimaryKey]
		public int BillingBatchID
		{
			get
			{
				return m_BillingBatchID;
			}
			set
			{
				m_BillingBatchID = value;
				OnPropertyChanged("BillingBatchID");
			}
		}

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

		public DateTime? CutOffDate
		{
			get
			{
				return m_CutOffDate;
			}
			set
			{
				m_CutOffDate = value;
				OnPropertyChanged("CutOffDate");
			}
		}

		public int UserID
		{
			get
			{
				return m_UserID;
			}
			set
			{
				m_UserID = value;
				OnPropertyChanged("UserID");
			}
		}

		public DateTime? CreatedTime
		{
			get
			{
				return m_CreatedTime;
			}
			set
			{
				m_CreatedTime = value;
				OnPropertyChanged("CreatedTime");
			}
		}

		/// <summary>
		/// Stays null until assigned, so null can be told apart from any real close time.
		/// </summary>
		public DateTime? ClosedTime
		{
			get
			{
				return m_ClosedTime;
			}
			set
			{
				m_ClosedTime = value;
				OnPropertyChanged("ClosedTime");
			}
		}

		public int WorkOrderCount
		{
			get
			{
				return m_WorkOrderCount;
			}
			set
			{
				m_WorkOrderCount = value;
				OnPropertyChanged("WorkOrderCount");
			}
		}

		public decimal BillingTotal
		{
			get
			{
				return m_BillingTotal;
			}
			set
			{
				m_BillingTotal = value;
				OnPropertyChanged("BillingTotal");
			}
		}

		public string Status
		{
			get
			{
				return m_Status;
			}
			set
			{
				m_Status = value;
				OnPropertyChanged("Status");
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

		public decimal FlatRate
		{
			get
			{
				return m_FlatRate;
			}
			set
			{
				m_FlatRate = value;
				OnPropertyChanged("FlatRate");
			}
		}

		public bool UseFlatRate
		{
			get
			{
				return m_UseFlatRate;
			}
			set
			{
				m_UseFlatRate = value;
				OnPropertyChanged("UseFlatRate");
			}
		}
		#endregion

		#region eBillingBatch Method
		/// <summary>
		/// Only Description and Status are set, both to empty strings; every number starts at 0,
		/// every date at null and UseFlatRate at false.
		/// </summary>
		public eBillingBatch()
		{
			this.Description = string.Empty;
			this.Status = string.Empty;
		}
		#endregion
	}
}
