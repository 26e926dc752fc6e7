/*
 * Keeps per-activity state for a Ralsarex service request inside the SrInfo object stored on a
 * work order's tags. The static lookups read SrInfo once and search its Activities list, matching
 * ActivityNumber ignoring case or LineNumber exactly. Set and Modify go through SrInfo.Modify,
 * which reads the stored SrInfo, runs the edit and writes it back. Because of that, both do
 * nothing when a work order has no SrInfo yet.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

namespace evlalin.ThirdParty.Ralsarex
{
    public class ActivityInfo
    {
        /// <summary>
        /// Returns the first activity whose number matches ignoring case, or null when there is no
        /// SrInfo, no activity list or no match; a null activityNumber matches only an activity
        /// whose number is also null.
        /// </summary>
        public static ActivityInfo Get(WorkOrder workOrder, string activityNumber)
        {
            if(workOrder==null) throw new ArgumentNullException(nameof(workOrder));
            var srInfo=SrInfo.Get(workOrder);
            if(srInfo==null) return null;
            var activities=srInfo.Activities;
            if(activities==null) return null;
            return
                activities.FirstOrDefault
                (
                    (activity) => string.Equals(activity.ActivityNumber,activityNumber,StringComparison.OrdinalIgnoreCase)
                );
        }

        /// <summary>
        /// Matches the line number exactly, so passing -1 finds the first activity whose LineNumber
        /// still holds its default.
        /// </summary>
        public static ActivityInfo GetFromLineNumber(WorkOrder workOrder, int lineNumber)
        {
            if(workOrder==null) throw new ArgumentNullException(nameof(workOrder));
            var srInfo=SrInfo.Get(workOrder);
            if(srInfo==null) return null;
            var activities=srInfo.Activities;
            if(activities==null) return null;
            return
                activities.FirstOrDefault
                (
                    (activity) => activity.LineNumber==lineNumber
                );
        }

        /// <summary>
        /// Works as an upsert by activity number: an existing match is overwritten at its own
        /// index, which keeps the list order, and otherwise the new entry is appended at the end.
        /// </summary>
        public static void Set(WorkOrder workOrder,ActivityInfo activityInfo)
        {
            if(workOrder==null) throw new ArgumentNullException(nameof(workOrder));
            SrInfo.Modify
            (
                workOrder,
                (ref SrInfo srInfo) => {
                    var existingActivityInfo = srInfo.Activities.FirstOrDefault
                    (
                        (a) => string.Equals(a.ActivityNumber,activityInfo.ActivityNumber,StringComparison.OrdinalIgnoreCase)
                    );
                    if(existingActivityInfo==null) {
                        srInfo.Activities.Add(activityInfo);
                    } else {
                        srInfo.Activities[ srInfo.Activities.IndexOf(existingActivityInfo) ] = activityInfo;
                    }
                }
            );
        }

        /// <summary>
        /// The callback gets the stored instance by ref, so it can edit that instance in place,
        /// swap in a new object, or set it to null.
        /// </summary>
        public delegate void ModifyActivityInfoCallback(ref ActivityInfo activityInfo);
        public static void Modify(WorkOrder workOrder, string activityNumber, ModifyActivityInfoCallback callback)
        {
            if(workOrder==null) throw new ArgumentNullException(nameof(workOrder));
            if(callback==null) throw new ArgumentNullException(nameof(callback));
            SrInfo.Modify
            (
                workOrder,
                (ref SrInfo srInfo) => {
                    ActivityInfo activityInfo = null;
                    // When no activity matches, the callback is never invoked and SrInfo is
                    // written back with no change.
                    if((activityInfo=srInfo.Activities.FirstOrDefault( (a) => string.Equals(a.ActivityNumber,activityNumber,StringComparison.OrdinalIgnoreCase) ))!=null) {
                        ActivityInfo origActivityInfo = activityInfo; // so we can see if it changed
                        callback.Invoke(ref activityInfo);
                        // A change is detected by reference. With activities [A,B,C], an in-place
                        // edit of B leaves the list as it is, setting the ref to D gives [A,D,C],
                        // and setting it to null gives [A,C].
                        if(!object.ReferenceEquals(activityInfo,origActivityInfo)) {
                            var index = srInfo.Activities.IndexOf(origActivityInfo);
                            srInfo.Activities.RemoveAt(index);
                            if(activityInfo!=null) {
                                srInfo.Activities.Insert(index,activityInfo);
                            }
                        }
                    }
                }
            );
        }

        public string ActivityNumber { get; set; } = null;

        public int LineNumber { get; set; } = -1;

        public string ActivityStatus { get; set; } = null;

        public AcceptRejectState AcceptRejectState { get; set; } = AcceptRejectState.None;

        public bool AcceptSent { get; set; } = false; // so we can see whether we have communicated this or not

        public bool RejectSent { get; set; } = false; // so we can see whether we have communicated this or not

        public DateTime? AppointmentConfirmationTime { get; set; } = null;

        public DateTime? LastSentAppointmentConfirmationTime { get; set; } = null;

        public DateTime? LastSentEta { get; set; } = null;

        public DateTime? ArrivalTime { get; set; } = null;

        public DateTime? LastSentArrivalTime { get; set; } = null;

        public bool EnrouteSent { get; set; } = false; // so we can see whether we have communicated this or not

        public bool ArrivalSent { get; set; } = false; // so we can see whether we have communicated this or not

        public bool CloseSent { get; set; } = false; // so we can see whether we have communicated this or not

        public RejectReason RejectReason { get; set; } = null;

        public TroubleCode TroubleCode { get; set; } = null;

        public IncompleteReason IncompleteReason { get; set; } = null;

        public bool CloseComplete { get; set; } = true;

        /// <summary>
        /// Starts as an empty collection, so callers can add parts without a null check.
        /// </summary>
        public ObservableCollection<RalsarexPart> Parts { get; set; } = new ObservableCollection<RalsarexPart>();

        public void ValidateBeforeClosing()
        {
        }
    }
}
