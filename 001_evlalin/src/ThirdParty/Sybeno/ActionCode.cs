/*
 * Loads the Sybeno action codes once from the third-party code table into a static array, then
 * resolves text to one of those instances by its single character, its name or any of its
 * comma-separated alternate names, ignoring case. Init must finish before Parse or TryParse run,
 * because Values stays null until Init assigns the array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin.ThirdParty.Sybeno
{
	public class ActionCode
	{
		public static ActionCode[] Values;

		public static async Task Init(Access access)
		{
			var codes = await access.Read<eThirdPartyCodes>("*", "ThirdPartyName={0} AND CodeType={1}", "Code", ThirdPartyNames.Sybeno, ThirdPartyCodeTypes.ActionCode);
			var codeList = new List<ActionCode>();
			foreach (var x in codes)
			{
				ActionCode code;
				// Blank or whitespace AlternateNames gives no alternates; otherwise the string is
				// split on commas with no trimming, so "X, Y" yields "X" and " Y".
				if (string.IsNullOrWhiteSpace(x.AlternateNames))
					code = new ActionCode(x.Code[0], x.CodeDesc);
				else
					code = new ActionCode(x.Code[0], x.CodeDesc, x.AlternateNames.Split(','));
				codeList.Add(code);
			}
			ActionCode.Values = codeList.ToArray();
		}

		public static ActionCode Parse(string str)
		{
			ActionCode x;
			if (ActionCode.TryParse(str, out x))
				return x;
			throw new ArgumentException(string.Format("Non-parsable action code: `{0}'.", str), nameof(str));
		}
		
		public static bool TryParse(string str, out ActionCode code)
		{
			if (str != null)
			{
				foreach (var x in ActionCode.Values)
				{
					// The first entry of Values that matches wins; for example "r" matches a code
					// whose Character is 'R'.
					if (str.Equals(x.Character.ToString(), StringComparison.OrdinalIgnoreCase) ||
						str.Equals(x.Name, StringComparison.OrdinalIgnoreCase) ||
						x.AlternateNames.Any(altName => altName.Equals(str, StringComparison.OrdinalIgnoreCase)))
					{
						code = x;
						return true;
					}
				}
			}
			code = null;
			return false;
		}
		
		public static implicit operator string(ActionCode code)
		{
			return code?.Name;
		}

		public char Character { get; }
		public string Name { get; }
		public string[] AlternateNames { get { return this._AlternateNames.ToArray(); } }
		private List<string> _AlternateNames;
		
		private ActionCode(char character, string name, params string[] alternateNames)
		{
			this.Character = character;
			this.Name = name;
			this._AlternateNames = new List<string>(alternateNames?.Where(a => a != null) ?? new string[0]);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
