/*
 * A closed set of two remark kinds, each with a display string and a color packed as 0xRRGGBB.
 * Instances come only from the two static properties and are parsed from text without regard to
 * case.
 */
using System;
using System.Collections.Generic;

namespace evlalin
{
	public class ContractRemarkType
	{
		/// <summary>
		/// Needs an exact match apart from case, with no trimming, unlike Is; a null string matches
		/// nothing and yields null.
		/// </summary>
		public static bool TryParse(string str, out ContractRemarkType outRemarkType)
		{
			foreach (var remarkType in ContractRemarkType.Values)
			{
				if (string.Equals(remarkType.StringRepresentation, str, StringComparison.OrdinalIgnoreCase))
				{
					outRemarkType = remarkType;
					return true;
				}
			}
			outRemarkType = null;
			return false;
		}
		public static ContractRemarkType Parse(string str)
		{
			ContractRemarkType remarkType;
			if (ContractRemarkType.TryParse(str, out remarkType))
				return remarkType;
			throw new ArgumentException("Provided string value `" + str + "' cannot be parsed as a contract remark type.", nameof(str));
		}
		/// <summary>
		/// A null remark type converts to a null string.
		/// </summary>
		public static implicit operator string(ContractRemarkType remarkType) => remarkType?.StringRepresentation;
		public const string ExternalString = "External";
		public const string InternalString = "Internal";
		public const int ExternalColor = 0xBFBFBF;
		public const int InternalColor = 0xFFC0CB;
		public static ContractRemarkType External { get; } = new ContractRemarkType(ExternalString, ExternalColor);
		public static ContractRemarkType Internal { get; } = new ContractRemarkType(InternalString, InternalColor);
		public string StringRepresentation { get; }
		public int Color { get; }
		private ContractRemarkType(string stringRepresentation, int color)
		{
			StringRepresentation = stringRepresentation ?? throw new ArgumentNullException(nameof(stringRepresentation));
			Color = color;
		}
		/// <summary>
		/// Unpacks the channels by shifting. For InternalColor 0xFFC0CB this gives Red 0xFF, Green
		/// 0xC0 and Blue 0xCB.
		/// </summary>
		public byte Red => (byte)((Color >> 16) & 0xFF);
		public byte Green => (byte)((Color >> 8) & 0xFF);
		public byte Blue => (byte)(Color & 0xFF);
		public override string ToString() => StringRepresentation;
		/// <summary>
		/// Trims the input first and treats null as empty, so null never matches.
		/// </summary>
		public bool Is(string str) => StringRepresentation.Equals(str?.Trim() ?? "", StringComparison.OrdinalIgnoreCase);
		/// <summary>
		/// Declared after External and Internal, so static initialization in text order fills it
		/// with both instances.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<ContractRemarkType> Values = new ContractRemarkType[] { External, Internal };
	}
}
