/*
 * Extends vSlaWorkOrder with settable SLA report values that notify through OnPropertyChanged. It
 * adds read-only views that turn the stored whole-minute counts into display text via TimeSpan,
 * and the work time into hours as a double.
 */
using System;

namespace evlalin
{
    public class SlaWorkOrder : vSlaWorkOrder
    {
        #region Propreties Declaration

        private string m_ProblemType { get; set; }
        private int m_TargetTime { get; set; }
        private int m_WorkTime { get; set; }
        private int m_MissedTime { get; set; }
        private int m_CallOpenTime { get; set; }
        private int m_Downtime { get; set; }
        private int m_SoftwareID { get; set; }
        private string m_SoftwareName { get; set; }
        /// <summary>
        /// Unlike its neighbours this is a plain field, set explicitly to false, so MeetSla reads
        /// false until it is assigned.
        /// </summary>
        private bool m_MeetSla = false;
        private string m_ZoneName { get; set; }
        private string m_Remark { get; set; }
        private string m_ItemName { get; set; }

        public string ProblemType
		{
			get
			{
				return m_ProblemType;
			}
			set
			{
				m_ProblemType = value;
				OnPropertyChanged("ProblemType");
			}
        }
		public int TargetTime
		{
			get
			{
				return m_TargetTime;
			}
			set
			{
				m_TargetTime = value;
				OnPropertyChanged("TargetTime");
			}
		}
		public int WorkTime
		{
			get
			{
				return m_WorkTime;
			}
			set
			{
				m_WorkTime = value;
				OnPropertyChanged("WorkTime");
			}
		}
		public int MissedTime
		{
			get
			{
				return m_MissedTime;
			}
			set
			{
				m_MissedTime = value;
				OnPropertyChanged("MissedTime");
			}
		}
		public int CallOpenTime
		{
			get
			{
				return m_CallOpenTime;
			}
			set
			{
				m_CallOpenTime = value;
				OnPropertyChanged("CallOpenTime");
			}
		}
		public int Downtime
		{
			get
			{
				return m_Downtime;
			}
			set
			{
				m_Downtime = value;
				OnPropertyChanged("Downtime");
			}
		}
		public int SoftwareID
		{
			get
			{
				return m_SoftwareID;
			}
			set
			{
				m_SoftwareID = value;
				OnPropertyChanged("SoftwareID");
			}
		}
		public string SoftwareName
		{
			get
			{
				return m_SoftwareName;
			}
			set
			{
				m_SoftwareName = value;
				OnPropertyChanged("SoftwareName");
			}
		}

		public bool MeetSla
		{
			get
			{
				return m_MeetSla;
			}
			set
			{
				m_MeetSla = value;
				OnPropertyChanged("MeetSla");
			}
		}
		public string ZoneName
		{
			get
			{
				return m_ZoneName;
			}
			set
			{
				m_ZoneName = value;
				OnPropertyChanged("ZoneName");
			}
		}

		public string Remark
		{
			get
			{
				return m_Remark;
			}
			set
			{
				m_Remark = value;
				OnPropertyChanged("Remark");
			}
		}
		public string ItemName
		{
			get
			{
				return m_ItemName;
			}
			set
			{
				m_ItemName = value;
				OnPropertyChanged("ItemName");
			}
		}

		/// <summary>
		/// Read-only and computed on each access from the backing field. Setting WorkTime raises a
		/// notification only for WorkTime, not for this property or for WorkHours.
		/// </summary>
		public string WorkTimeDesc
		{
			get
			{
				// The stored int is taken as minutes: 90 becomes a TimeSpan of one hour thirty
				// minutes before ToDisplay formats it.
				return TimeSpan.FromMinutes((double)m_WorkTime).ToDisplay();
			}
			
		}
		public string MissedTimeDesc
		{
			get
			{
				return TimeSpan.FromMinutes((double)m_MissedTime).ToDisplay();
			}
		
		}
		public string CallOpenTimeDesc
		{
			get
			{
				return TimeSpan.FromMinutes((double)m_CallOpenTime).ToDisplay();
			}
			
		}
		public string DowntimeDesc
		{
			get
			{
				return TimeSpan.FromMinutes((double)m_Downtime).ToDisplay();
			}
			
		}

        /// <summary>
        /// Gives the same minute count as fractional hours, with no rounding.
        /// </summary>
        public double WorkHours
        {
            get
            {
                // Both operands are cast to double so the division keeps the fraction: 90 gives
                // 1.5 and 45 gives 0.75, where integer division would give 1 and 0.
                return (double)m_WorkTime/(double)60;

            }

        }


       

        #endregion

    }
}
