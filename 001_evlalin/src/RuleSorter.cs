/*
 * Orders schedule rules by how specific their conditions are. Rules that have conditions always
 * come before rules with none, whichever direction is chosen. Rules that both have conditions are
 * compared by the counts from GetOrderingNumbers, one index at a time. Any remaining tie is broken
 * by a case-insensitive rule name comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace evlalin
{
    public class RuleSorter : IComparer<ScheduleRule>
    {
        private int OrderingMultiplier;

        /// <summary>
        /// Counts a rule's conditions by kind. Index 0 is all group conditions, 1 territory groups,
        /// 2 software groups, 3 all single-target conditions, 4 territories and 5 software. Because
        /// index 0 is compared first, group conditions outrank single ones. For example, one
        /// TerritoryGroup condition gives [1,1,0,0,0,0] and one Software condition gives
        /// [0,0,0,1,0,1], so the group rule wins at index 0. Any other target type is not counted.
        /// </summary>
        public static int[] GetOrderingNumbers(ScheduleRule rule)
        {
            int[] ret = new int[6];

            foreach (ScheduleRuleCondition c in rule.Conditions)
            {
                switch (c.TargetType)
                {
                    case ScheduleRuleConditionTargetType.TerritoryGroup:
                        ret[0]++;
                        ret[1]++;
                        break;
                    case ScheduleRuleConditionTargetType.SoftwareGroup:
                        ret[0]++;
                        ret[2]++;
                        break;
                    case ScheduleRuleConditionTargetType.Territory:
                        ret[3]++;
                        ret[4]++;
                        break;
                    case ScheduleRuleConditionTargetType.Software:
                        ret[3]++;
                        ret[5]++;
                        break;
                }
            }

            return ret;
        }

        public static RuleSorter DescendingSpecificity()
        {
            return new RuleSorter(1);
        }

        public static RuleSorter AscendingSpecificity()
        {
            return new RuleSorter(-1);
        }

        private RuleSorter(int orderingMultiplier)
        {
            OrderingMultiplier = orderingMultiplier;
        }

        public int Compare(ScheduleRule x, ScheduleRule y)
        {
            // This pair of checks is not scaled by OrderingMultiplier, so condition-less rules
            // sort last in both directions.
            if (x.Conditions.Any() && !y.Conditions.Any())
            {
                return -1;
            }
            if (!x.Conditions.Any() && y.Conditions.Any())
            {
                return 1;
            }
            if (x.Conditions.Any() && y.Conditions.Any())
            {
                int[] xnums = GetOrderingNumbers(x);
                int[] ynums = GetOrderingNumbers(y);

                for (int i = 0; i < xnums.Length && i < ynums.Length; i++)
                {
                    if (xnums[i] > ynums[i])
                    {
                        // With multiplier 1, a larger count sorts first (descending). With -1, a
                        // smaller count sorts first.
                        return -1 * OrderingMultiplier;
                    }
                    if (xnums[i] < ynums[i])
                    {
                        return OrderingMultiplier;
                    }
                }
            }

            // Reached when all six counts tie, or when neither rule has conditions.
            return string.Compare(x.RuleName, y.RuleName, StringComparison.OrdinalIgnoreCase) * OrderingMultiplier;
        }
    }
}
