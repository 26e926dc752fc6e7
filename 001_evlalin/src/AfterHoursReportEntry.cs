/*
 * Holds one row of the after-hours report as filled in by AfterHoursReport.LoadAsync. Each setter
 * passes its backing field by reference to the base class's ChangeProperty.
 */
namespace evlalin
{
    public class AfterHoursReportEntry : NotifyPropertyChangedBase
    {
        private int _WorkOrderID;
        public int WorkOrderID { get => _WorkOrderID; set => ChangeProperty(ref _WorkOrderID, value); }

        private int _LineNumber;
        public int LineNumber { get => _LineNumber; set => ChangeProperty(ref _LineNumber, value); }

        private string _ResolutionText;
        public string ResolutionText { get => _ResolutionText; set => ChangeProperty(ref _ResolutionText, value); }

        private System.DateTime _CreatedTime;
        public System.DateTime CreatedTime { get => _CreatedTime; set => ChangeProperty(ref _CreatedTime, value); }

        private System.DateTime _ResponseTime;
        /// <summary>
        /// LoadAsync stores the dispatch time here.
        /// </summary>
        public System.DateTime ResponseTime { get => _ResponseTime; set => ChangeProperty(ref _ResponseTime, value); }

        private System.DateTime _CompletedTime;
        public System.DateTime CompletedTime { get => _CompletedTime; set => ChangeProperty(ref _CompletedTime, value); }

        /// <summary>
        /// Dispatch to arrival, in full, whether or not it falls in work hours.
        /// </summary>
        private System.TimeSpan _TotalTravel;
        public System.TimeSpan TotalTravel { get => _TotalTravel; set => ChangeProperty(ref _TotalTravel, value); }

        /// <summary>
        /// Arrival to completion, in full.
        /// </summary>
        private System.TimeSpan _TotalWork;
        public System.TimeSpan TotalWork { get => _TotalWork; set => ChangeProperty(ref _TotalWork, value); }

        /// <summary>
        /// The part of TotalTravel that lies outside the work-hour set.
        /// </summary>
        private System.TimeSpan _AfterHoursTravel;
        public System.TimeSpan AfterHoursTravel { get => _AfterHoursTravel; set => ChangeProperty(ref _AfterHoursTravel, value); }

        private System.TimeSpan _AfterHoursWork;
        public System.TimeSpan AfterHoursWork { get => _AfterHoursWork; set => ChangeProperty(ref _AfterHoursWork, value); }

        /// <summary>
        /// Completion plus the line's ReturnTravel minutes; AfterHoursReturnTravel is its
        /// out-of-hours part.
        /// </summary>
        private System.TimeSpan _TotalReturnTravel;
        public System.TimeSpan TotalReturnTravel { get => _TotalReturnTravel; set => ChangeProperty(ref _TotalReturnTravel, value); }

        private System.TimeSpan _AfterHoursReturnTravel;
        public System.TimeSpan AfterHoursReturnTravel { get => _AfterHoursReturnTravel; set => ChangeProperty(ref _AfterHoursReturnTravel, value); }
    }
}
