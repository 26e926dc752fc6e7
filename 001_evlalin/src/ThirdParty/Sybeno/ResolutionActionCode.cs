/*
 * Caches the Sybeno resolution action codes read from the third-party code table and resolves text
 * to them; EquipmentMove uses this type for its Action. Values is null until Init completes, so
 * parsing needs Init first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace evlalin.ThirdParty.Sybeno
{
	public class ResolutionActionCode
	{
		public static ResolutionActionCode[] Values;
		
		public static async Task Init(Access access)
		{
			var codes = await access.Read<eThirdPartyCodes>("*", "ThirdPartyName={0} AND CodeType={1}", "Code", ThirdPartyNames.Sybeno, ThirdPartyCodeTypes.ResolutionActionCode);
			var codeList = new List<ResolutionActionCode>();
			foreach (var x in codes)
			{
				// Only the first character of the stored code is kept as Character.
				var code = new ResolutionActionCode(x.Code[0], x.CodeDesc);
				codeList.Add(code);
			}
			ResolutionActionCode.Values = codeList.ToArray();
		}

		public static bool TryParse(string str, out ResolutionActionCode code)
		{
			if (str != null)
			{
				foreach (var x in Values)
				{
					// The match ignores case and checks the one-letter code or the name; for input
					// "x" a code with Character 'X' is returned, and the first match in Values
					// wins.
					if (str.Equals(x.Character.ToString(), StringComparison.OrdinalIgnoreCase) ||
						str.Equals(x.Name, StringComparison.OrdinalIgnoreCase))
					{
						code = x;
						return true;
					}
				}
			}
			code = null;
			return false;
		}
		
		public static ResolutionActionCode Parse(string str)
		{
			ResolutionActionCode code;
			if (TryParse(str, out code))
				return code;
			throw new ArgumentException("Given string `" + str + "' cannot be parsed as a resolution action code.");
		}
		
		public static implicit operator string(ResolutionActionCode code)
		{
			return code?.Name;
		}

		public char Character { get; }
		public string Name { get; }

		private ResolutionActionCode(char character, string name)
		{
			this.Character = character;
			this.Name = name;
		}

		public override string ToString() { return Name; }
	}
}
