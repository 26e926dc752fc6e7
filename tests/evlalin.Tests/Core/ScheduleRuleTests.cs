/*
 * Tests schedule rules without a server. The Rule helper builds each rule with lookup delegates in
 * place of database reads. Any territory group resolves to territory 7 and software groups resolve
 * to nothing. Every rule is given a Monday timespan of 480 to 1020 minutes, that is 08:00 to
 * 17:00. The tests cover when a rule applies, what a technician action returns, and how the sorter
 * orders rules by how specific they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class ScheduleRuleTests
    {
        static ScheduleRule Rule(string name, string type, params (string Target, int Id)[] conditions)
        {
            // The first delegate makes every territory group contain territory 7, which is what
            // lets the TerritoryGroup condition match below.
            var rule = new ScheduleRule(new eScheduleRule { RuleName = name, RuleType = type },
                id => Task.FromResult<IEnumerable<eTerritoryGroupDetail>>(new[] { new eTerritoryGroupDetail { TerritoryGroupID = id, TerritoryID = 7 } }),
                id => Task.FromResult<IEnumerable<eSoftwareGroupDetail>>(new eSoftwareGroupDetail[0]));
            // Mondays 08:00 to 17:00.
            rule.AddTimespan(new eScheduleRuleTimeSpan { DayOfWeek = "Monday", StartMinute = 480, EndMinute = 1020 });
            foreach (var condition in conditions)
                rule.AddConditions(new eScheduleRuleCondition { ConditionTargetType = condition.Target, TargetID = condition.Id });
            return rule;
        }

        /// <summary>
        /// Noon falls inside the Monday 08:00 to 17:00 timespan.
        /// </summary>
        static readonly DateTime MondayNoon = new DateTime(2026, 12, 7, 12, 0, 0);

        [Fact]
        public async Task RuleAppliesOnlyForItsTypeTimeAndConditions()
        {
            var rule = Rule("North", "Hardware", ("TerritoryGroup", 3), ("Software", 5));

            // The third argument 7 is the territory the group lookup returns. A
            // SoftwareAndHardware request matches this Hardware rule.
            Assert.True(await rule.IsApplicable(ScheduleRuleType.SoftwareAndHardware, MondayNoon, 7, 0));
            // Software 5 matches on its own with territory 1, so one satisfied condition is
            // enough.
            Assert.True(await rule.IsApplicable(ScheduleRuleType.Hardware, MondayNoon, 1, 5));
            // Neither territory 1 nor software 6 matches a condition.
            Assert.False(await rule.IsApplicable(ScheduleRuleType.Hardware, MondayNoon, 1, 6));
            Assert.False(await rule.IsApplicable(ScheduleRuleType.Software, MondayNoon, 7, 5));
            // Six hours after noon is 18:00, past the 17:00 end.
            Assert.False(await rule.IsApplicable(ScheduleRuleType.Hardware, MondayNoon.AddHours(6), 7, 5));
            Assert.False(await rule.IsApplicable(ScheduleRuleType.Hardware, MondayNoon.AddDays(1), 7, 5));
        }

        [Fact]
        public async Task TechnicianActionNamesItsTechnician()
        {
            var action = new ScheduleRuleAction(new eScheduleRuleAction { ActionTargetType = "Technician", TargetID = 12 });
            // The technician target id 12 is returned as is, using an access object that is not
            // logged in.
            Assert.Equal(12, await action.GetTechnician(new HttpCsvAccess("http://localhost"), MondayNoon));
        }

        [Fact]
        public void SorterPutsGroupConditionsFirstAndRulesWithoutConditionsLast()
        {
            var rules = new List<ScheduleRule>
            {
                Rule("b-any", "Software"),
                Rule("territory", "Software", ("Territory", 1), ("Territory", 2)),
                Rule("a-any", "Software"),
                Rule("group", "Software", ("SoftwareGroup", 1)),
            };
            // Group conditions sort first and other conditions next. Rules without conditions go
            // last, in ascending name order, so "a-any" comes before "b-any".
            rules.Sort(RuleSorter.DescendingSpecificity());
            Assert.Equal(new[] { "group", "territory", "a-any", "b-any" }, rules.Select(r => r.RuleName));
        }
    }
}
