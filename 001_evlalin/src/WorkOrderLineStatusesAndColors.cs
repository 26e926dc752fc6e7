/*
 * Same scheme as the other status colour maps, applied to a line's status: a two-entry map to a
 * packed 24-bit value, 0xffffff for anything unmapped, and bytes passed to a caller's converter
 * after a constant 0xff.
 */
using System;
using System.Collections.Generic;

namespace evlalin
{
    public static class WorkOrderLineStatusesAndColors
    {

        private static Dictionary<WorkOrderLineStatus, int> ColorMap = new Dictionary<WorkOrderLineStatus, int>
        {
            { WorkOrderLineStatus.Open, 0x28A745 },
            { WorkOrderLineStatus.Closed, 0xFFFFFF },
        };

        /// <summary>
        /// Closed and any unmapped status both return 0xffffff, so the result cannot tell them
        /// apart.
        /// </summary>
        public static int GetColorInteger(WorkOrderLineStatus workOrderLineStatus)
        {
            if (ColorMap.TryGetValue(workOrderLineStatus, out var ret))
            {
                return ret;
            }
            return 0xffffff;
        }

        public static ColorType Get<ColorType>(WorkOrderLineStatus workOrderLineStatus, 
            Func<byte, byte, byte, byte, ColorType> quadripartiteConverter)
        {
            var colVal = GetColorInteger(workOrderLineStatus);
            return quadripartiteConverter(
                0xff,
                (byte)((colVal >> 16) & 0xff),
                (byte)((colVal >> 8) & 0xff),
                (byte)((colVal >> 0) & 0xff));
        }

    }

}
