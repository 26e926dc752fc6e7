/*
 * Turns one rule action into a technician user ID. A Technician action returns its stored ID
 * directly. Software, territory and group actions query the schedule for the least recently
 * assigned technician covering that target at the given time. When no one qualifies, the result is
 * 0.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class ScheduleRuleAction
    {
        public ScheduleRuleActionTargetType TargetType { get; private set; }
        public int TargetId { get; private set; }

        public ScheduleRuleAction(eScheduleRuleAction action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // Enum.Parse throws when the stored action type string is not a member name.
            TargetType = (ScheduleRuleActionTargetType)Enum.Parse(typeof(ScheduleRuleActionTargetType), action.ActionTargetType);
            TargetId = action.TargetID;
        }

        public async Task<int> GetTechnician(Access access, DateTime dateTime)
        {
            if (access == null)
            {
                throw new ArgumentNullException("access");
            }

            switch (TargetType)
            {

                case ScheduleRuleActionTargetType.Software:
                case ScheduleRuleActionTargetType.SoftwareGroup:
                case ScheduleRuleActionTargetType.Territory:
                case ScheduleRuleActionTargetType.TerritoryGroup:
                    return await GetTechnicianFromSchedule(access, dateTime);
                case ScheduleRuleActionTargetType.Technician:
                    return TargetId;
                default:
                    // Reached only for numeric values that match no named member of the enum.
                    throw new InvalidOperationException(string.Format("Unprogrammed target type: `{0}'", TargetType));
            }
        }


        private async Task<int> GetTechnicianFromSchedule(Access access, DateTime dateTime)
        {
            // Keeps schedule rows that cover dateTime and have the mapped target type, where
            // TargetId appears in any of the four ID columns. The inner join drops users with no
            // eTechLastAssigned row. A null LastAssigned is treated as 1753-01-01, the lowest SQL
            // Server DATETIME value, so technicians never assigned sort first. The first row wins.
            eSchedule schedule = (await access.ReadBase<eSchedule>(
                @"SELECT [eSchedule].*
                  FROM [eSchedule]
                  JOIN [eTechLastAssigned]
                    ON [eSchedule].[UserID] = [eTechLastAssigned].[UserID]
                  WHERE [BegTime] <= {0} AND {0} < [EndTime] 
                    AND [TargetType] = {1}
                    AND {2} IN ([SoftwareID], [TerritoryID], [TerritoryGroupID], [SoftwareGroupID])
                  ORDER BY ISNULL([eTechLastAssigned].[LastAssigned], CAST('1753-1-1' AS DATETIME)) ASC",
                dateTime,
                ScheduleRuleActionTargetTypeToScheduleTargetType(TargetType),
                TargetId))
                .FirstOrDefault();
            // 0 signals that no scheduled technician was found.
            return schedule == null ? 0 : schedule.UserID;
        }

        /// <summary>
        /// Technician has no schedule equivalent and throws here, but GetTechnician returns before
        /// calling this for that type.
        /// </summary>
        private ScheduleTargetType ScheduleRuleActionTargetTypeToScheduleTargetType(ScheduleRuleActionTargetType type)
        {
            switch (type)
            {
                case ScheduleRuleActionTargetType.Software:
                    return ScheduleTargetType.Software;
                case ScheduleRuleActionTargetType.SoftwareGroup:
                    return ScheduleTargetType.SoftwareGroup;
                case ScheduleRuleActionTargetType.Territory:
                    return ScheduleTargetType.Territory;
                case ScheduleRuleActionTargetType.TerritoryGroup:
                    return ScheduleTargetType.TerritoryGroup;
                default:
                    throw new ArgumentException(string.Format("Given type `{0}' is not convertible to a schedule target type.", type), "type");
            }
        }
    }
}
