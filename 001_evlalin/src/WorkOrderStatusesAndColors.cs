/*
 * Maps a work order status to a packed 24-bit value, with 0xffffff for unmapped statuses. It
 * passes a constant 0xff byte plus the value's three bytes, highest first, to a caller-supplied
 * converter, so the caller picks the colour type.
 */
using System;
using System.Collections.Generic;

namespace evlalin
{
    public static class WorkOrderStatusesAndColors
    {

        private static Dictionary<WorkOrderStatus, int> ColorMap = new Dictionary<WorkOrderStatus, int>
        {
            { WorkOrderStatus.Open, 0x28A745 },
            { WorkOrderStatus.Pending, 0xFFAAAA },
            { WorkOrderStatus.Billed, 0xFFC107 },
            { WorkOrderStatus.Canceled, 0xD3D3D3 },
            { WorkOrderStatus.Closed, 0xFFFFFF },
        };

        public static int GetColorInteger(WorkOrderStatus workOrderStatus)
        {
            if (ColorMap.TryGetValue(workOrderStatus, out var ret))
            {
                return ret;
            }
            return 0xffffff;
        }

        /// <summary>
        /// Pending's 0xFFAAAA reaches the converter as 0xff, 0xFF, 0xAA and 0xAA.
        /// </summary>
        public static ColorType Get<ColorType>(WorkOrderStatus workOrderStatus, 
            Func<byte, byte, byte, byte, ColorType> quadripartiteConverter)
        {
            var colVal = GetColorInteger(workOrderStatus);
            return quadripartiteConverter(
                0xff,
                (byte)((colVal >> 16) & 0xff),
                (byte)((colVal >> 8) & 0xff),
                (byte)((colVal >> 0) & 0xff));
        }

    }

}
