/*
 * Turns the Sybeno equipment rows of the third-party code table into a static array of instances,
 * each keeping the first character of its code and its description as Name. Parse and TryParse
 * search that array, so Init must have run first; Parse throws ArgumentException where TryParse
 * would return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin.ThirdParty.Sybeno
{
	public class EquipmentCode
	{
		public static EquipmentCode[] Values;

		public static async Task Init(Access access)
		{
			var codes = await access.Read<eThirdPartyCodes>("*", "ThirdPartyName={0} AND CodeType={1}", "Code", ThirdPartyNames.Sybeno, ThirdPartyCodeTypes.EquipmentCode);
			var codeList = new List<EquipmentCode>();
			foreach (var x in codes)
			{
				var code = new EquipmentCode(x.Code[0], x.CodeDesc);
				codeList.Add(code);
			}
			EquipmentCode.Values = codeList.ToArray();
		}

		public static EquipmentCode Parse(string str)
		{
			EquipmentCode x;
			if (EquipmentCode.TryParse(str, out x))
				return x;
			throw new ArgumentException(string.Format("Non-parsable equipment code: `{0}'", str), nameof(str));
		}
		
		public static bool TryParse(string str, out EquipmentCode code)
		{
			if (str != null)
			{
				foreach (var x in EquipmentCode.Values)
				{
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
		
		/// <summary>
		/// A null code converts to a null string rather than throwing; otherwise the result is the
		/// name, the same text ToString returns.
		/// </summary>
		public static implicit operator string(EquipmentCode code)
		{
			return code?.Name;
		}

		public char Character { get; }
		public string Name { get; }
		
		private EquipmentCode(char character, string name)
		{
			this.Character = character;
			this.Name = name;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
