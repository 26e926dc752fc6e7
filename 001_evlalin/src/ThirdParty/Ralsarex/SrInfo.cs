/*
 * Reads and writes a service request's number, status, activity list and highest sent remark id as
 * one object in a work order's tags. Each call wraps the tags in a new WorkOrderTagObjectHelper.
 * Modify chains a read, an edit by the caller and a write-back.
 */
using System;
using System.Collections.Generic;

namespace evlalin.ThirdParty.Ralsarex
{
    /// <summary>
    /// Service-request state stored as an object on the work order tags, under the Ralsarex
    /// namespace and TAG_KEY.
    /// </summary>
    public class SrInfo
    {
        public const WorkOrderTagNamespace TAG_NAMESPACE = WorkOrderTagNamespace.Ralsarex;
        public const string TAG_KEY = "SrInfo";

        public static SrInfo Get(WorkOrder workOrder)
        {
            if(workOrder==null) throw new ArgumentNullException(nameof(workOrder));
            var xo = new WorkOrderTagObjectHelper(workOrder.Tags);
            return xo.GetObject<SrInfo>(WorkOrderTagNamespace.Ralsarex,TAG_KEY);
        }

        public static void Set(WorkOrder workOrder,SrInfo srInfo)
        {
            if(workOrder==null) throw new ArgumentNullException(nameof(workOrder));
            var xo = new WorkOrderTagObjectHelper(workOrder.Tags);
            xo.SetObject<SrInfo>(WorkOrderTagNamespace.Ralsarex,TAG_KEY,srInfo);
        }

        public delegate void ModifySrInfoCallback(ref SrInfo srInfo);
        public static void Modify(WorkOrder workOrder,ModifySrInfoCallback callback)
        {
            if(workOrder==null) throw new ArgumentNullException(nameof(workOrder));
            if(callback==null) throw new ArgumentNullException(nameof(callback));
            var xo = new WorkOrderTagObjectHelper(workOrder.Tags);
            var srInfo = xo.GetObject<SrInfo>(WorkOrderTagNamespace.Ralsarex,TAG_KEY);
            // When nothing is stored there is nothing to edit, so the callback is skipped and
            // nothing is created or written.
            if(srInfo==null) return;
            // The callback gets the object by ref and may replace it; whatever it leaves in srInfo
            // is what gets written back.
            callback(ref srInfo);
            xo.SetObject<SrInfo>(WorkOrderTagNamespace.Ralsarex,TAG_KEY,srInfo);
        }

        public string SrNumber { get; set; } = "";
        public string SrStatus { get; set; } = "";

        public List<ActivityInfo> Activities { get; set; } = new List<ActivityInfo>();
        public int HighestSentRemarkId { get; set; } = 0;
    }
}
