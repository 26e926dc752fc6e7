/*
 * Builds a single comma-separated string naming eight WorkOrderProgress values in a fixed order,
 * computed once when the class is first used.
 */
using System.Collections.Generic;

namespace evlalin
{
    public static class CustomerNotificationActionList
    {
        /// <summary>
        /// Each value is converted with ToString and joined with "," and no spaces, so the order of
        /// the Add calls is the order in the result.
        /// </summary>
        private static string SetActionListString()
        {
            List<string> _lstActions = new List<string>();
            _lstActions.Add(WorkOrderProgress.NewOrder.ToString());
            _lstActions.Add(WorkOrderProgress.OrderClosed.ToString());
            _lstActions.Add(WorkOrderProgress.OrderCanceled.ToString());
            _lstActions.Add(WorkOrderProgress.TechAssigned.ToString());
            _lstActions.Add(WorkOrderProgress.TechDispatched.ToString());
            _lstActions.Add(WorkOrderProgress.TechArrivedOnSite.ToString());
            _lstActions.Add(WorkOrderProgress.TaskETAChanged.ToString());
            _lstActions.Add(WorkOrderProgress.NewRemark.ToString());
            return string.Join(",", _lstActions);
        }


        /// <summary>
        /// Public and not read-only, so an assignment anywhere replaces the list for every later
        /// reader.
        /// </summary>
        public static string _ACTIONLIST = SetActionListString();

    }
}
