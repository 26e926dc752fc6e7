/*
 * Holds trouble codes that come from the third-party code table instead of being fixed in code.
 * Init reads every Ralsarex trouble-code row and fills Values, and the parsing methods search that
 * array. Values stays null until Init has finished, so Parse and TryParse depend on Init having
 * run first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace evlalin.ThirdParty.Ralsarex
{
    public class TroubleCode
    {
        public static TroubleCode[] Values;

        public static async Task Init(Access access)
        {
            var thirdPartyCodes = await access.Read<eThirdPartyCodes>("*","ThirdPartyName={0} AND CodeType={1}","Code",ThirdPartyNames.Ralsarex,ThirdPartyCodeTypes.TroubleCode);
            var l = new List<TroubleCode>();
            foreach(var thirdPartyCode in thirdPartyCodes)
            {
                var resolutionAction = new TroubleCode(thirdPartyCode.Code,thirdPartyCode.CodeDesc);
                l.Add(resolutionAction);
            }
            Values = l.ToArray();
        }

        public static TroubleCode Parse(string str)
        {
            TroubleCode code;
            if(TryParse(str,out code)) return code;
            throw new ArgumentException("Non-parsable trouble code: `"+str+"'.",nameof(str));
        }
        public static bool TryParse(string str,out TroubleCode code)
        {
            if(str==null) throw new ArgumentNullException(nameof(str));
            foreach(var c in Values) {
                // Accepts either the code or its description, ignoring case, and returns the first
                // entry in Values that matches either one.
                if(c.Name.Equals(str,StringComparison.OrdinalIgnoreCase) || c.DisplayName.Equals(str,StringComparison.OrdinalIgnoreCase)) { code=c; return true; }
            }
            code=null;
            return false;
        }

        /// <summary>
        /// Converts to the code, not to the description.
        /// </summary>
        public static implicit operator string(TroubleCode code) {
            return code?.Name;
        }

        public string Name { get; }
        public string DisplayName { get; }

        public TroubleCode(string name,string displayName)
        {
            Name=name;
            DisplayName=displayName;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
