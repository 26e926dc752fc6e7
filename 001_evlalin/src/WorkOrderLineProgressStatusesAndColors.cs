/*
 * Maps a line progress status to a packed 24-bit value and passes its bytes to a caller-supplied
 * converter, so the caller chooses the resulting colour type.
 */
using System;
using System.Collections.Generic;

namespace evlalin
{
    public static class WorkOrderLineProgressStatusesAndColors
    {

        private static Dictionary<WorkOrderLineProgressStatus, int> ColorMap = new Dictionary<WorkOrderLineProgressStatus, int>
        {
            { WorkOrderLineProgressStatus.Entered, 0x28A745 },
            { WorkOrderLineProgressStatus.Dispatched, 0xFFDC73 },
            { WorkOrderLineProgressStatus.Completed, 0x81B27F },
            { WorkOrderLineProgressStatus.Assigned, 0xF37735 },
            { WorkOrderLineProgressStatus.Arrived, 0xD22B55 },
        };

        /// <summary>
        /// Any status missing from ColorMap falls back to 0xffffff.
        /// </summary>
        public static int GetColorInteger(WorkOrderLineProgressStatus status)
        {
            if (ColorMap.TryGetValue(status, out var ret))
            {
                return ret;
            }
            return 0xffffff;
        }

        /// <summary>
        /// Passes a constant 0xff first byte, then the value's bytes from high to low, so 0xF37735
        /// gives 0xF3, 0x77 and 0x35.
        /// </summary>
        public static ColorType Get<ColorType>(WorkOrderLineProgressStatus status,
            Func<byte, byte, byte, byte, ColorType> quadripartiteConverter)
        {
            var colVal = GetColorInteger(status);
            return quadripartiteConverter(
                0xff,
                (byte)((colVal >> 16) & 0xff),
                (byte)((colVal >> 8) & 0xff),
                (byte)((colVal >> 0) & 0xff));
        }

    }

}
