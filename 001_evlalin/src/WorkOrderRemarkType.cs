/*
 * Fixed set of remark types, each pairing its text form with a packed 24-bit colour. The
 * constructor is private, so External, Internal and Parts are the only instances. TryParse scans
 * Values for an exact case-insensitive text match, and Parse wraps it with an exception. Is trims
 * its input before comparing. An implicit conversion lets an instance stand wherever a string is
 * expected.
 */
using System;
using System.Collections.Generic;

namespace evlalin
{
    public class WorkOrderRemarkType
    {

        /// <summary>
        /// Builds a new array on each access, listing the three instances in the order TryParse
        /// checks them.
        /// </summary>
        public static IEnumerable<WorkOrderRemarkType> Values
        {
            get
            {
                return new[] { External, Internal, Parts };
            }
        }

        /// <summary>
        /// Unlike Is, no trimming is done, so " parts" fails while "PARTS" succeeds. A null input
        /// fails and sets the output to null.
        /// </summary>
        public static bool TryParse(string str, out WorkOrderRemarkType outRemarkType)
        {
            foreach (var value in Values)
            {
                if (string.Equals(value.StringRepresentation, str, StringComparison.OrdinalIgnoreCase))
                {
                    outRemarkType = value;
                    return true;
                }
            }
            outRemarkType = null;
            return false;
        }

        public static WorkOrderRemarkType Parse(string str)
        {
            if (TryParse(str, out var ret))
            {
                return ret;
            }
            throw new ArgumentException(
                $"Provided string value `{str}' cannot be parsed as a work order remark type.",
                nameof(str));
        }

        public const string ExternalString = "External";

        /// <summary>
        /// These initialisers can use the colour constants declared further down because const
        /// values are fixed at compile time, not assigned in initialiser order.
        /// </summary>
        public static WorkOrderRemarkType External { get; } = 
            new WorkOrderRemarkType(ExternalString, ExternalColor);

        public const string InternalString = "Internal";

        public static WorkOrderRemarkType Internal { get; } =
            new WorkOrderRemarkType(InternalString, InternalColor);

        public const string PartsString = "Parts";

        public static WorkOrderRemarkType Parts { get; } =
            new WorkOrderRemarkType(PartsString, PartsColor);

        public const int ExternalColor = 0xBFBFBF;
        public const int InternalColor = 0xFFC0CB;
        public const int PartsColor = 0xFCD720;

        public string StringRepresentation { get; }
        public int Color { get; }

        private WorkOrderRemarkType(string stringRepresentation, int color)
        {
            StringRepresentation = stringRepresentation ?? throw new ArgumentNullException(nameof(stringRepresentation));
            Color = color;
        }

        /// <summary>
        /// Bytes of Color from high to low, so Parts gives 0xFC, 0xD7 and 0x20.
        /// </summary>
        public byte Red => (byte)((Color >> 16) & 0xff);
        public byte Green => (byte)((Color >> 8) & 0xff);
        public byte Blue => (byte)((Color >> 0) & 0xff);

        public override string ToString()
        {
            return StringRepresentation;
        }

        public bool Is(string str)
        {
            return StringRepresentation.Equals(str?.Trim() ?? "", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A null instance converts to null.
        /// </summary>
        public static implicit operator string(WorkOrderRemarkType remarkType)
        {
            return remarkType?.StringRepresentation;
        }

    }

}
