/*
 * Builds and converts retail barcode numbers held as digit strings. MakeUPC and MakeEAN13 zero-pad
 * parts to fixed widths, and EtoA and AtoE move between the short and long forms of a code.
 * MakeEAN13 and EtoA both end by appending GetCheckDigit's weighted check digit. Every method
 * works by character offsets and substrings, so input lengths must fit those offsets or Substring
 * throws.
 */
using System.Linq;

namespace System.Barcodes
{
	public class Barcode
	{
		/// <summary>
		/// Makes a UPC to e-code
		/// </summary>
		public static string MakeUPC(string leading, string code1, string code2)
		{
			// Keeps the last 5 digits of code1 and the last 6 of code2, then left-pads the joined
			// string to 13 characters. For example, ("0", "12", "345") joins to "000012000345",
			// which pads to "0000012000345"; a result over 13 characters makes the pad Substring
			// throw.
			var c1 = "00000" + code1;
			c1 = c1.Substring(c1.Length - 5);

			var c2 = "000000" + code2;
			c2 = c2.Substring(c2.Length - 6);

			var code = leading + c1 + c2;
			code = "0000000000000".Substring(0, 13 - code.Length) + code;
			return code;
		}

		public static string MakeEAN13(string code)
		{
			var pad = "000000000000";
			var c = code;
			// Pads to 12 digits and appends the check digit; e.g. "12345" becomes "000000012345"
			// plus "7". Input longer than 12 characters throws.
			c = pad.Substring(0, 12 - c.Length) + c;
			c = c + GetCheckDigit(c);

			return c;
		}

		/// <summary>
		/// Read the price off item
		/// </summary>
		public static decimal ExtractPrice(string code, string format)
		{
			// The mask's last character is dropped, and each 'P' in the rest selects the code
			// digit at the same index; e.g. mask "XXXXXXXPPPPPC" on "2012345001992" collects
			// "00199", giving 1.99.
			var check = format.Substring(0, format.Length - 1);
			if (code.Length < check.Length)
				return 0;

			var s = "";
			for (var i = 0; i < check.Length; i++)
				if (check[i] == 'P') s += code[i];

			decimal price;
			// A failed parse leaves price at 0, so non-numeric digits or a mask with no 'P' return
			// 0 instead of throwing.
			decimal.TryParse(s, out price);
			price = price / 100;

			return price;
		}

		/// <summary>
		/// Turns  type `A' into type `E'
		/// </summary>
		public static string AtoE(string code)
		{
			var value = code.Substring(code.Length - 1);

			var ret = "";

			// f1 holds characters 1 to 5, and NoneZeroDigits gives the index of its first '0',
			// which picks one of the branches below.
			var f1 = code.Substring(1, 5);
			var f2 = code.Substring(5);

			var noz = NoneZeroDigits(f1);

			// Example: "012000003456" gives f1 "12000" with its first zero at index 2, so the
			// result is "12" + "345" + "0" = "123450".
			if (noz == 2)
			{
				ret += f1.Substring(0, 2);
				ret += code.Substring(code.Length - 4, 3);
				ret += "0";
			}
			else if (noz == 3)
			{
				if (f1.Substring(2, 1) == "1")
				{
					ret += f1.Substring(0, 2);
					ret += code.Substring(code.Length - 4, 3);
					ret += "1";
				}
				else if (f1.Substring(2, 1) == "2")
				{
					ret += f1.Substring(0, 2);
					ret += code.Substring(code.Length - 4, 3);
					ret += "2";
				}
				else
				{
					ret += f1.Substring(0, 3);
					ret += code.Substring(code.Length - 3, 2);
					ret += "3";
				}

			}
			else if (noz == 4)
			{
				ret += f1.Substring(0, 4);
				ret += code.Substring(code.Length - 2, 1);
				ret += "4";
			}
			else
			{
				// Reached when f1 has no zero, or its first zero is at index 0 or 1; all of f1 is
				// kept plus one more character.
				ret += f1;
				ret += code.Substring(code.Length - 2, 1);
			}

			return ret;
		}
		/// <summary>
		/// Turns a type E to code
		/// </summary>
		public static string EtoA(string code)
		{
			// An 8-character code loses its first and last characters, leaving the six middle
			// digits; any other length is used as is.
			if (code.Length == 8)
				code = code.Substring(1, code.Length - 2);

			var value = code.Substring(code.Length - 1);
			var ret = "";

			// The last of the six digits picks how the leading part is laid out; with "123450"
			// this builds "012000".
			if (value == "0")
				ret += "0" + code.Substring(0, 2) + "000";
			else if (value == "1")
				ret += "0" + code.Substring(0, 2) + "100";
			else if (value == "2")
				ret += "0" + code.Substring(0, 2) + "200";
			else if (value == "3")
				ret += "0" + code.Substring(0, 3) + "00";
			else if (value == "4")
				ret += "0" + code.Substring(0, 4) + "0";
			else if (value == "5")
				ret += "0" + code.Substring(0, 5);
			else if (value == "6")
				ret += "0" + code.Substring(0, 5);
			else if (value == "7")
				ret += "0" + code.Substring(0, 5);
			else if (value == "8")
				ret += "0" + code.Substring(0, 5);
			else
				ret = "0" + code.Substring(0, 5);

			// This chain adds the trailing five digits for the same case, e.g. "00" + "345",
			// giving "01200000345"; for six-digit input every branch yields eleven digits.
			if (value == "0")
				ret += "00" + code.Substring(2, 3);
			else if (value == "1")
				ret += "00" + code.Substring(2, 3);
			else if (value == "2")
				ret += "00" + code.Substring(2, 3);
			else if (value == "3")
				ret += "000" + code.Substring(3, 2);
			else if (value == "4")
				ret += "0000" + code.Substring(4, 1);
			else if (value == "5")
				ret += "00005";
			else if (value == "6")
				ret += "00006";
			else if (value == "7")
				ret += "00007";
			else if (value == "8")
				ret += "00008";
			else
				ret += "00009";

			// The check digit makes twelve, so "123450" expands to "012000003455".
			ret = ret + GetCheckDigit(ret);
			return ret;
		}

		/// <summary>
		/// Returns the (zero based) index of the first zero digit, or 0 when there is none
		/// </summary>
		public static int NoneZeroDigits(string s)
		{
			// A zero at index 0 also returns 0, the same result as a string with no zero.
			for (var i = 0; i < s.Length; i++)
				if (s[i] == '0')
					return i;

			return 0;
		}

		/// <summary>
		/// Calculates the valid check digit for an incoming string.
		/// </summary>
		public static string GetCheckDigit(string s)
		{

			//turn the string around
			s = new string(s.Reverse().ToArray());
			// a sums digits at even positions of the reversed string (the rightmost digit first)
			// and b the odd ones. A non-digit character is skipped by the catch but still takes up
			// a position.
			var a = 0;
			var b = 0;

			for (var i = 0; i < s.Length; i++)
			{
				try
				{
					//If we this is an even index
					if (i % 2 == 0)
						a = a + int.Parse(s.Substring(i, 1));
					else
						b = b + int.Parse(s.Substring(i, 1));
				}
				catch
				{
				}
			}
			// a is weighted by 3; e.g. "000000012345" gives a = 9 and b = 6, 9 × 3 + 6 = 33, and
			// 10 − 3 = 7. The final modulo turns a raw 10 into 0.
			int count = a * 3 + b;
			count %= 10;
			count = 10 - count;
			count %= 10;
			return count.ToString();
		}
	}
}
