/*
 * Extends WorkOrder with in-memory edits: removing a delayed assignment by line number, and adding
 * remarks stamped with the current user, UTC time and a generated ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace evlalin.mobile
{
	public class MobileWorkOrder : WorkOrder
	{
		public MobileWorkOrder(Access access)
			: base(access)
		{
		}

		/// <summary>
		/// Removes only the first match, and does nothing when no assignment has that line number.
		/// </summary>
		public void RemoveDelayedAssignment(int lineNumber)
		{
			var delayedAssignment = DelayedAssignments.Where(d => d.LineNumber == lineNumber).FirstOrDefault();
			if (delayedAssignment != null)
				DelayedAssignments.Remove(delayedAssignment);
		}

		public eWorkOrderRemark AddInternalRemark(string content)
		{
			// Internal remarks get a "*** " prefix on their content.
			return AddRemark("*** " + content, (string)WorkOrderRemarkType.Internal);
		}
		public eWorkOrderRemark AddRemark(string content, string type = "External", int closeLineNumber = 0)
		{
			// The new remark ID is derived from the IDs already in Remarks; the remark starts
			// untagged.
			var remark = new eWorkOrderRemark
			{
				WorkOrderID = Header.WorkOrderID,
				WorkOrderRemarkID = Unique.Negative(Remarks.Select(r => r.WorkOrderRemarkID)),
				UserID = App.UserID,
				Content = content,
				RemarkType = type,
				Time = DateTime.UtcNow,
				UserName = App.UserName,
				CloseLineNumber = closeLineNumber,
				Tagged = false,
			};

			Remarks.Add(remark);
			return remark;
		}
	}
}
