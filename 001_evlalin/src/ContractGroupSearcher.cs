/*
 * Searches the vContractGroup view by combining a free-text predicate with optional date-range and
 * renewal constraints into one SQL WHERE clause. SearchContractGroupsAsync always includes the
 * text predicate from GetGeneralSearchTextPredicate and adds the constraint predicate from
 * SearchConstraints only when it is non-empty. It then ANDs the pieces, each wrapped in
 * parentheses, and reads at most ResultsCountLimit rows ordered by ContractGroupID through
 * Access.ReadBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class ContractGroupSearcher
    {
        public class SearchConstraints
        {
            public DateTime? CreatedTimeMin { get; set; }
            public DateTime? CreatedTimeMax { get; set; }
            public DateTime? WarrantyStartDateMin { get; set; }
            public DateTime? WarrantyStartDateMax { get; set; }
            public DateTime? WarrantyExpiryDateMin { get; set; }
            public DateTime? WarrantyExpiryDateMax { get; set; }
            public DateTime? ContractStartDateMin { get; set; }
            public DateTime? ContractStartDateMax { get; set; }
            public DateTime? ContractExpiryDateMin { get; set; }
            public DateTime? ContractExpiryDateMax { get; set; }
            public bool? Renewed { get; set; }

            /// <summary>
            /// Returns an empty string when no constraint is set, which the caller checks before
            /// adding it to the WHERE clause.
            /// </summary>
            public string GetSqlConstraintPredicate()
            {
                var predicates = new List<string>();

                if (CreatedTimeMin != null) predicates.Add($"[vContractGroup].[CreatedTime] >= {SqlTools.MakeDateTime(CreatedTimeMin)}");
                if (CreatedTimeMax != null) predicates.Add($"[vContractGroup].[CreatedTime] <= {SqlTools.MakeDateTime(CreatedTimeMax)}");

                // A date range is applied only when both Min and Max are set; a single bound is
                // ignored. Both bounds are inclusive, and a row matches if either its software or
                // its hardware date falls in the range.
                if(WarrantyStartDateMin != null && WarrantyStartDateMax != null) predicates.Add($@"{SqlTools.MakeDateTime(WarrantyStartDateMin)} <= [vContractGroup].[SWWarrantyStartDate] AND [vContractGroup].[SWWarrantyStartDate] <= {SqlTools.MakeDateTime(WarrantyStartDateMax)}
                        OR {SqlTools.MakeDateTime(WarrantyStartDateMin)} <= [vContractGroup].[HWWarrantyStartDate] AND [vContractGroup].[HWWarrantyStartDate] <= {SqlTools.MakeDateTime(WarrantyStartDateMax)}");
                
                // This range compares the software start with both bounds, and then the hardware
                // start with both bounds.
                if(ContractStartDateMin != null && ContractStartDateMax != null) predicates.Add($@"{SqlTools.MakeDateTime(ContractStartDateMin)} <= [vContractGroup].[SWContractStartDate] AND [vContractGroup].[SWContractStartDate] <= {SqlTools.MakeDateTime(ContractStartDateMax)}
                        OR {SqlTools.MakeDateTime(ContractStartDateMin)} <= [vContractGroup].[HWContractStartDate] AND [vContractGroup].[HWContractStartDate] <= {SqlTools.MakeDateTime(ContractStartDateMax)}");
                
                if (WarrantyExpiryDateMin != null && WarrantyExpiryDateMax != null) predicates.Add($@"{SqlTools.MakeDateTime(WarrantyExpiryDateMin)} <= [vContractGroup].[SWWarrantyEndDate] AND [vContractGroup].[SWWarrantyEndDate] <= {SqlTools.MakeDateTime(WarrantyExpiryDateMax)}
                        OR {SqlTools.MakeDateTime(WarrantyExpiryDateMin)} <= [vContractGroup].[HWWarrantyEndDate] AND [vContractGroup].[HWWarrantyEndDate] <= {SqlTools.MakeDateTime(WarrantyExpiryDateMax)}");
                
                if(ContractExpiryDateMin != null && ContractExpiryDateMax != null) predicates.Add($@"{SqlTools.MakeDateTime(ContractExpiryDateMin)} <= [vContractGroup].[SWContractEndDate] AND [vContractGroup].[SWContractEndDate] <= {SqlTools.MakeDateTime(ContractExpiryDateMax)}
                        OR {SqlTools.MakeDateTime(ContractExpiryDateMin)} <= [vContractGroup].[HWContractEndDate] AND [vContractGroup].[HWContractEndDate] <= {SqlTools.MakeDateTime(ContractExpiryDateMax)}");
                
                // True keeps groups whose RenewedTime is set; false keeps groups where it is NULL.
                if (Renewed != null) {
                    if ((bool)Renewed) predicates.Add($"[vContractGroup].[RenewedTime] IS NOT NULL");
                    else predicates.Add($"[vContractGroup].[RenewedTime] IS NULL");
                }

                // combine all predicates
                string combined = string.Join(" AND ", predicates.Select(s => $"({s})"));

                // Each predicate is wrapped in parentheses before joining. This is needed because
                // SQL binds AND tighter than OR, so the OR-based range predicates would otherwise
                // merge with their neighbours.
                return combined;
            }
        }

        public Access Access { get; }
        public SearchConstraints Constraints { get; } = new SearchConstraints();
        public string GeneralSearchText { get; set; }
        /// <summary>
        /// Interpolated directly into SELECT TOP, so it sets the maximum number of rows returned;
        /// it defaults to 100.
        /// </summary>
        public int ResultsCountLimit { get; set; } = 100;

        public ContractGroupSearcher(Access access)
        {
            Access = access ?? throw new ArgumentNullException(nameof(access));
        }

        public async Task<IEnumerable<vContractGroup>> SearchContractGroupsAsync()
        {
            // constraints
            var predicates = new List<string>();
            predicates.Add(GetGeneralSearchTextPredicate());
            string constraintPredicate;
            // Skipping an empty result avoids an empty "()" term in the WHERE clause.
            if (!string.IsNullOrEmpty(constraintPredicate = Constraints.GetSqlConstraintPredicate())) predicates.Add(constraintPredicate);

            // perform search
            return await Access.ReadBase<vContractGroup>
            (
                $@"SELECT TOP {ResultsCountLimit} [vContractGroup].*
                   FROM [vContractGroup]
                   WHERE {string.Join(" AND ", predicates.Select(predicate => $"({predicate})"))} 
                   ORDER BY [vContractGroup].[ContractGroupID]", GeneralSearchText
            );
        }

        /// <summary>
        /// Builds an OR of substring matches across the name, display-number and account-number
        /// columns. It also adds an exact ContractGroupID match when the text parses as a
        /// non-negative integer.
        /// </summary>
        private string GetGeneralSearchTextPredicate()
        {
            // Wildcards in the user text are escaped so they match literally, and the value is
            // wrapped in % for a substring match. A null search text becomes "%%".
            string s = SqlTools.MakeString("%" + SqlTools.EscapeLikePredicate(GeneralSearchText ?? "") + "%");
            // Falls back to -1 when parsing fails, which suppresses the ID clause. With
            // NumberStyles.Number, "1,234" parses to 1234 and adds an ID match, while "-5" parses
            // to -5 and adds none.
            int i = int.TryParse(GeneralSearchText ?? "", System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out i) ? i : -1;

            // The ESCAPE '\' clause tells SQL which escape character was applied to the pattern
            // built above.
            return $@"[vContractGroup].[BizName] LIKE {s} ESCAPE '\'
                OR [vContractGroup].[ContractGroupName] LIKE {s} ESCAPE '\'
                OR [vContractGroup].[ContractGroupDisplayNumber] LIKE {s} ESCAPE '\'
                OR [vContractGroup].[AccountNumber] LIKE {s} ESCAPE '\' {(i >= 0 ? $" OR [vContractGroup].[ContractGroupID] = {i}" : "")}";
        }
    }
}
