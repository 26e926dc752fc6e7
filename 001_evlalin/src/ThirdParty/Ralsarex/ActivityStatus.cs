/*
 * Defines a closed set of nine activity statuses, each with a display name and an order from 0 to
 * 8. The constructor is private, so the statuses are reached only through the static properties.
 * Parsing matches text against Values, and the implicit string conversion lets a status stand
 * wherever its name is expected.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace evlalin.ThirdParty.Ralsarex
{
    public class ActivityStatus
    {
        public static ActivityStatus Assigned { get; } = new ActivityStatus("Assigned",0);
        public static ActivityStatus Acknowledged { get; } = new ActivityStatus("Acknowledged",1);
        public static ActivityStatus Tentative { get; } = new ActivityStatus("Tentative",2);
        public static ActivityStatus Committed { get; } = new ActivityStatus("Committed",3);
        public static ActivityStatus Enroute { get; } = new ActivityStatus("Enroute",4);
        public static ActivityStatus Arrived { get; } = new ActivityStatus("Arrived",5);
        public static ActivityStatus Cancelled { get; } = new ActivityStatus("Cancelled",6);
        public static ActivityStatus ClosedIncomplete { get; } = new ActivityStatus("Closed Incomplete",7);
        public static ActivityStatus ClosedComplete { get; } = new ActivityStatus("Closed Complete",8);

        /// <summary>
        /// Static initializers run in textual order, and the nine properties come above this field,
        /// so the array holds the instances rather than nulls.
        /// </summary>
        public static IEnumerable<ActivityStatus> Values = new[] { Assigned, Acknowledged, Tentative, Committed, Enroute, Arrived, Cancelled, ClosedIncomplete, ClosedComplete };

        /// <summary>
        /// Takes the lowest order of the three end states: min(6, 7, 8) gives 6, so any Order at or
        /// above 6 is cancelled or closed.
        /// </summary>
        public static int LowestClosedOrCanceledOrder
        {
            get{
                return (new[]{Cancelled.Order,ClosedIncomplete.Order,ClosedComplete.Order}).Min();
            }
        }

        public static implicit operator string(ActivityStatus activityStatus) {
            return activityStatus?.ToString();
        }

        /// <summary>
        /// A null string returns false rather than throwing. Each status is tried in Values order,
        /// first by its plain name ignoring case, then by comparing both strings after each has
        /// been passed through StringTools.Only with the same letter-or-digit predicate.
        /// </summary>
        public static bool TryParse(string str, out ActivityStatus activityStatus)
        {
            if(str!=null) {
                foreach(var currentActivityStatus in Values) {
                    if(string.Equals(str,currentActivityStatus.Name,StringComparison.OrdinalIgnoreCase) || string.Equals(StringTools.Only(str,(arg)=>Char.IsLetterOrDigit(arg)),StringTools.Only(currentActivityStatus.Name,(arg)=>Char.IsLetterOrDigit(arg)),StringComparison.OrdinalIgnoreCase)) {
                        activityStatus=currentActivityStatus;
                        return true;
                    }
                }
            }
            activityStatus=null;
            return false;
        }

        public static ActivityStatus Parse(string str)
        {
            ActivityStatus activityStatus;
            if(TryParse(str,out activityStatus)) return activityStatus;
            // Throws whenever TryParse fails, null input included, with the rejected text in the
            // message.
            throw new ArgumentException($"`{str}' could not be parsed as an activity status.",nameof(str));
        }

        public string Name { get; }
        public int Order { get; }
        private ActivityStatus(string name,int order)
        {
            Name = name ?? throw new ArgumentNullException();
            Order = order;
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
