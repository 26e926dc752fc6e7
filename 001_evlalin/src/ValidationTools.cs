/*
 * Checks whether a string looks like an email address or a phone number; null, empty or whitespace
 * strings fail both checks.
 */
using System.Net.Mail;
using System.Globalization;
using System.Collections.Generic;

namespace evlalin
{
	public static class ValidationTools
	{
		public static bool IsEmail(string str)
		{
			if(string.IsNullOrWhiteSpace(str))
			{
				return false;
			}

			try
			{
				var addr = new MailAddress(str);
				// Requiring the parsed address to equal the whole input rejects forms such as a
				// display name followed by an address in angle brackets.
				return str.Equals(addr.Address, System.StringComparison.OrdinalIgnoreCase);
			}
			catch(System.FormatException)
			{
				return false;
			}
		}

		public static bool IsPhoneNumber(string str)
		{
			if(string.IsNullOrWhiteSpace(str))
			{
				return false;
			}
			
			var digits = new List<ushort>();

			foreach(char c in str)
			{
				if('0' <= c && c <= '9')
				{
					digits.Add(ushort.Parse(c.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture));
				}
				else if(c != '-' && c != '(' && c != ')' && c != '.' && c != ' ')
				{
					return false;
				}
			}

			// Ten or more digits pass with no upper limit; a '+' or a letter has already failed in
			// the loop.
			if(digits.Count < 10)
			{
				return false;
			}

			return true;
		}
	}
}
