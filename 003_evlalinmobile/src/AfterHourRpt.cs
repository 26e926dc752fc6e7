/*
 * Holds the inputs of an after-hours report: a date range and a list of seven per-day working-hour
 * windows. Each value calls BaseModel's NotifyPropertyChanged when set, so bound views see the
 * change. The constructor fills in defaults: the previous full Monday-to-Sunday week, 08:00–17:00
 * on weekdays, and a zero-length window on Saturday and Sunday.
 */
using System;
using System.Collections.ObjectModel;

namespace evlalin.mobile
{
    public class AfterHourRptModel : BaseModel
    {
        

        private DateTime m_startDate;
        public DateTime StartDate
        {
            get => m_startDate;
            set
            {
                m_startDate = value;
                NotifyPropertyChanged("StartDate");
            }
        }
        private DateTime m_endDate;
        public DateTime EndDate
        {
            get => m_endDate;
            set
            {
                m_endDate = value;
                NotifyPropertyChanged("EndDate");
            }
        }
        private ObservableCollection<WorkHour> m_workHours;
        public ObservableCollection<WorkHour> WorkHours
        {
            get => m_workHours;
            set
            {
                m_workHours = value;
                NotifyPropertyChanged("WorkHours");
            }
        }
        public AfterHourRptModel()
        {
            var now = DateTime.Today;
            // DayOfWeek counts Sunday as 0 and Saturday as 6, so subtracting it lands on the
            // latest Sunday on or before today, or on today itself when today is Sunday. Example:
            // on a Wednesday (3), EndDate is three days back, and StartDate, six days before that,
            // is the preceding Monday.
            int dayOfWeek = (int)now.DayOfWeek;
            EndDate = now.AddDays(0 - dayOfWeek);
            // EndDate must be set first because StartDate is derived from it; the range always
            // spans seven calendar days.
            StartDate = EndDate.AddDays(-6);

            // Rows are added after the collection is assigned, so only the collection's own change
            // events report them, not a WorkHours notification.
            WorkHours = new ObservableCollection<WorkHour>();
            // Weekday rows set no times and keep WorkHour's 08:00–17:00 defaults.
            WorkHours.Add(new WorkHour
            {
                DayOfWeek = DayOfWeek.Monday,
                DayOfWeekDesc = "MON",
            });
            WorkHours.Add(new WorkHour
            {
                DayOfWeek = DayOfWeek.Tuesday,
                DayOfWeekDesc = "TUE",
            });
            WorkHours.Add(new WorkHour
            {
                DayOfWeek = DayOfWeek.Wednesday,
                DayOfWeekDesc = "WED",
            });
            WorkHours.Add(new WorkHour
            {
                DayOfWeek = DayOfWeek.Thursday,
                DayOfWeekDesc = "THR",
            });
            WorkHours.Add(new WorkHour
            {
                DayOfWeek = DayOfWeek.Friday,
                DayOfWeekDesc = "FRI",
            });
            // Weekend rows override both times to midnight, giving a zero-length window.
            WorkHours.Add(new WorkHour
            {
                DayOfWeek = DayOfWeek.Saturday,
                DayOfWeekDesc = "SAT",
                StartTime = new TimeSpan(0, 0, 0),
                EndTime = new TimeSpan(0, 0, 0)
            });
            WorkHours.Add(new WorkHour
            {
                DayOfWeek = DayOfWeek.Sunday,
                DayOfWeekDesc = "SUN",
                StartTime = new TimeSpan(0, 0, 0),
                EndTime = new TimeSpan(0, 0, 0)
            });
        }
    }
    public class WorkHour : BaseModel
    {
        private DayOfWeek m_dayOfWeek;
        public DayOfWeek DayOfWeek
        {
            get => m_dayOfWeek;
            set
            {
                m_dayOfWeek = value;
                NotifyPropertyChanged("DayOfWeek");
            }
        }

        private string m_dayOfWeekDesc = "";
        public string DayOfWeekDesc
        {
            get => m_dayOfWeekDesc;
            set
            {
                m_dayOfWeekDesc = value;
                NotifyPropertyChanged("DayOfWeekDesc");
            }
        }

        /// <summary>
        /// Default start and end times that every new WorkHour gets unless an initializer overrides
        /// them.
        /// </summary>
        private TimeSpan m_startTime = new TimeSpan(8, 0, 0);
        public TimeSpan StartTime
        {
            get => m_startTime;
            set
            {
                m_startTime = value;
                NotifyPropertyChanged("StartTime");
            }
        }


        private TimeSpan m_endime = new TimeSpan(17, 0, 0);
        public TimeSpan EndTime
        {
            get => m_endime;
            set
            {
                m_endime = value;
                NotifyPropertyChanged("EndTime");
            }
        }



    }
}
