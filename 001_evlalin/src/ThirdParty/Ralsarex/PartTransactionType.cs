/*
 * Defines six fixed part transaction types, each known only by its display name. The constructor
 * is private, so these six are the only instances, and types returned by Parse can be compared by
 * reference. The implicit string conversion yields the name, or null for a null value.
 */
using System;

namespace evlalin.ThirdParty.Ralsarex
{
    public class PartTransactionType
    {
        public static PartTransactionType Replace { get; } = new PartTransactionType("Replace");
        public static PartTransactionType Place { get; } = new PartTransactionType("Place");
        public static PartTransactionType Pull { get; } = new PartTransactionType("Pull");
        public static PartTransactionType DORReturn { get; } = new PartTransactionType("DOR Return");
        public static PartTransactionType ReplaceDORRepairedByCSE { get; } = new PartTransactionType("Replace - DOR Repaired by CSE");
        public static PartTransactionType PlaceDORRepairedByCSE { get; } = new PartTransactionType("Place - DOR Repaired by CSE");

        /// <summary>
        /// Builds a new array on each read, so a caller that changes the returned array cannot
        /// alter the set that TryParse searches.
        /// </summary>
        public static PartTransactionType[] Values {
            get {
                return new[] {
                    Replace,
                    Place,
                    Pull,
                    DORReturn,
                    ReplaceDORRepairedByCSE,
                    PlaceDORRepairedByCSE
                };
            }
        }

        public static PartTransactionType Parse(string str)
        {
            PartTransactionType type;
            if(TryParse(str,out type)) return type;
            throw new ArgumentException($"Non-parsable part transaction type: `{str}'.",nameof(str));
        }
        /// <summary>
        /// Unlike ActivityStatus.TryParse, this throws on null, and matching is exact apart from
        /// case: "dor return" finds DORReturn, but "DORReturn" with no space finds nothing.
        /// </summary>
        public static bool TryParse(string str,out PartTransactionType type)
        {
            if(str==null) throw new ArgumentNullException(nameof(str));
            foreach(var t in Values) {
                if(t.Name.Equals(str,StringComparison.OrdinalIgnoreCase)) { type=t; return true; }
            }
            type=null;
            return false;
        }

        public static implicit operator string(PartTransactionType value) {
            return value?.Name;
        }

        public string Name { get; }
        private PartTransactionType(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
