/*
 * Holds one schedule rule built from an eScheduleRule row, to which actions, time spans and
 * conditions are added afterwards. IsApplicable checks three things in turn: rule type, weekly
 * time span, then conditions. It stops at the first failure. The two group-detail getters are
 * passed on to every condition so that group membership can be looked up when a condition is
 * evaluated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{

    public class ScheduleRule
    {
        private List<ScheduleRuleAction> _Actions;
        private List<ScheduleRuleTimeSpan> _TimeSpans;
        private List<ScheduleRuleCondition> _Conditions;

        /// <summary>
        /// Lookups from a group ID to its member rows, used only by conditions created through
        /// AddConditions.
        /// </summary>
        private Func<int, Task<IEnumerable<eTerritoryGroupDetail>>> TerritoryGroupDetailGetter;
        private Func<int, Task<IEnumerable<eSoftwareGroupDetail>>> SoftwareGroupDetailGetter;

        public IEnumerable<ScheduleRuleAction> Actions { get { return _Actions; } }
        public IEnumerable<ScheduleRuleTimeSpan> TimeSpans { get { return _TimeSpans; } }
        public IEnumerable<ScheduleRuleCondition> Conditions { get { return _Conditions; } }

        public string RuleName { get; private set; }
        public ScheduleRuleType RuleType { get; private set; }

        public ScheduleRule(eScheduleRule rule,
                            Func<int, Task<IEnumerable<eTerritoryGroupDetail>>> territoryGroupDetailGetter,
                            Func<int, Task<IEnumerable<eSoftwareGroupDetail>>> softwareGroupDetailGetter)
        {
            if (rule == null)
            {
                throw new ArgumentNullException("rule");
            }

            TerritoryGroupDetailGetter = territoryGroupDetailGetter ?? throw new ArgumentNullException("territoryGroupDetailGetter");
            SoftwareGroupDetailGetter = softwareGroupDetailGetter ?? throw new ArgumentNullException("softwareGroupDetailGetter");

            _Actions = new List<ScheduleRuleAction>();
            _Conditions = new List<ScheduleRuleCondition>();
            _TimeSpans = new List<ScheduleRuleTimeSpan>();

            RuleName = rule.RuleName;
            // Enum.Parse throws when the stored rule type string names no ScheduleRuleType member.
            RuleType = (ScheduleRuleType)Enum.Parse(typeof(ScheduleRuleType), rule.RuleType);
        }

        public void AddAction(eScheduleRuleAction action)
        {
            _Actions.Add(new ScheduleRuleAction(action));
        }


        public void AddTimespan(eScheduleRuleTimeSpan timeSpan)
        {
            _TimeSpans.Add(new ScheduleRuleTimeSpan(timeSpan));
        }

        public void AddConditions(eScheduleRuleCondition condition)
        {
            _Conditions.Add(new ScheduleRuleCondition(condition, TerritoryGroupDetailGetter, SoftwareGroupDetailGetter));
        }

        public async Task<bool> IsApplicable(ScheduleRuleType ruleType, DateTime dateTime, int territoryId, int softwareId)
        {
            // The types are combined with bitwise AND, so the rule matches when it shares at least
            // one flag bit with the requested type.
            if ((RuleType & ruleType) == 0)
            {
                return false;
            }
            // A rule with no time spans never applies, because Any over an empty list is false.
            if (!TimeSpans.Any(timeSpan => timeSpan.IsWithin(dateTime)))
            {
                return false;
            }
            // Evaluated last because it may await group-detail lookups, which the cheaper checks
            // above can make unnecessary.
            if (!(await ConditionsAreMet(territoryId, softwareId)))
            {
                return false;
            }
            return true;
        }

        private async Task<bool> ConditionsAreMet(int territoryId, int softwareId)
        {
            // No conditions means the rule applies to every territory and software.
            if (Conditions.Count() == 0)
            {
                return true;
            }

            // Conditions are combined with OR. Evaluation stops at the first condition that is
            // met, so later group lookups are skipped.
            foreach (ScheduleRuleCondition condition in Conditions)
            {
                if (await condition.IsMet(territoryId, softwareId))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
