/*
 * Picks a remark colour by priority: a manager review request wins, then a positive close line
 * number, then the colour of a recognised remark type, else DefaultColor.
 */
using System;

namespace evlalin
{
    public static class WorkOrderRemarkColors
    {

        public const int DefaultColor = 0xFFFFFF;
        public const int ManagerReviewColor = 0xFF3333;
        public const int ClosingColor = 0x33FFFF;

        public static int GetColor(string remarkTypeString, bool managerReviewRequested, int closeLineNumber)
        {
            if (managerReviewRequested)
            {
                return ManagerReviewColor;
            }
            if (closeLineNumber > 0)
            {
                return ClosingColor;
            }
            if (WorkOrderRemarkType.TryParse(remarkTypeString, out var ret))
            {
                return ret.Color;
            }
            return DefaultColor;
        }

        /// <summary>
        /// A null remark throws. A null RemarkType fails TryParse and yields DefaultColor unless an
        /// earlier rule applies.
        /// </summary>
        public static int GetColor(eWorkOrderRemark remark)
        {
            if (remark == null)
            {
                throw new ArgumentNullException(nameof(remark));
            }
            return GetColor(remark.RemarkType, remark.ManagerReviewRequested, remark.CloseLineNumber);
        }

    }

}
