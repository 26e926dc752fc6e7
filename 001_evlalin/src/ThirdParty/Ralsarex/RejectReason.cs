/*
 * Provides reject reasons in two ways: six fixed instances listed in Values, and a list built at
 * run time from the stored Ralsarex reject-reason code rows. Parse, TryParse and the implicit
 * string conversion work only with the fixed six, matching them by name.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace evlalin.ThirdParty.Ralsarex
{
    public class RejectReason
    {
        public static RejectReason TechReassignedTooBusy { get; } = new RejectReason("Tech reassigned / Too busy");
        public static RejectReason NotTechAreaEquipment { get; } = new RejectReason("Not Tech area / equipment");
        public static RejectReason TechNotOnStandby { get; } = new RejectReason("Tech not on standby");
        public static RejectReason TooFarFromSite { get; } = new RejectReason("Too far from site");
        public static RejectReason ReassignFromAfterHoursToStd { get; } = new RejectReason("Reassign from after hrs to std");
        public static RejectReason ReassignFromStdHoursToAfter { get; } = new RejectReason("Reassign from std hrs to after");

        /// <summary>
        /// Reads every matching eThirdPartyCodes row and wraps each Code in a new RejectReason; an
        /// empty result gives an empty array. These objects are new, so a row whose code equals a
        /// fixed name is still not reference-equal to that static instance, and TryParse never sees
        /// them.
        /// </summary>
        public static async Task<RejectReason[]> GetValues(Access access)
        {
            var thirdPartyCodes = await access.Read<eThirdPartyCodes>("*","ThirdPartyName={0} AND CodeType={1}","Code",ThirdPartyNames.Ralsarex,ThirdPartyCodeTypes.RejectReason);
            var rejectReasons = new List<RejectReason>();
            foreach(var thirdPartyCode in thirdPartyCodes)
            {
                var rejectReason = new RejectReason(thirdPartyCode.Code);
                rejectReasons.Add(rejectReason);
            }
            return rejectReasons.ToArray();
        }

        public static RejectReason[] Values {
            get {
                return new[] {
                    TechReassignedTooBusy,
                    NotTechAreaEquipment,
                    TechNotOnStandby,
                    TooFarFromSite,
                    ReassignFromAfterHoursToStd,
                    ReassignFromStdHoursToAfter
                };
            }
        }

        public static RejectReason Parse(string str)
        {
            RejectReason reason;
            if(TryParse(str,out reason)) { return reason; }
            throw new ArgumentException("Non-parsable reject reason: `" + str + "'.",nameof(str));
        }
        /// <summary>
        /// Throws on null. Otherwise it returns the first of the fixed six whose name equals the
        /// input ignoring case, so "too far from site" gives TooFarFromSite.
        /// </summary>
        public static bool TryParse(string str,out RejectReason reason)
        {
            if(str==null) throw new ArgumentNullException(nameof(str));
            foreach(var r in Values) {
                if(r.Name.Equals(str,StringComparison.OrdinalIgnoreCase)) { reason=r; return true; }
            }
            reason=null;
            return false;
        }

        public static implicit operator string(RejectReason reason) {
            return reason?.Name;
        }

        public string Name {	get;	}
        private RejectReason(string name)
        {
            Name=name ?? throw new ArgumentNullException(nameof(name));
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
