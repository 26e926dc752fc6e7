/*
 * Tests one rule condition against a territory ID and software ID. A Software or Territory
 * condition compares the stored ID directly. A group condition fetches the group's detail rows
 * through the injected getter and checks whether any row lists the given ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class ScheduleRuleCondition
    {
        private Func<int, Task<IEnumerable<eTerritoryGroupDetail>>> TerritoryGroupDetailGetter;
        private Func<int, Task<IEnumerable<eSoftwareGroupDetail>>> SoftwareGroupDetailGetter;
        
        public ScheduleRuleConditionTargetType TargetType { get; private set; }
        public int TargetId { get; private set; }

        public ScheduleRuleCondition(eScheduleRuleCondition condition,
                              Func<int, Task<IEnumerable<eTerritoryGroupDetail>>> territoryGroupDetailGetter,
                              Func<int, Task<IEnumerable<eSoftwareGroupDetail>>> softwareGroupDetailGetter)
        {

            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            TerritoryGroupDetailGetter = territoryGroupDetailGetter ?? throw new ArgumentNullException("territoryGroupDetailGetter");
            SoftwareGroupDetailGetter = softwareGroupDetailGetter ?? throw new ArgumentNullException("softwareGroupDetailGetter");

            // Enum.Parse throws when the stored condition type string is not a member name.
            TargetType = (ScheduleRuleConditionTargetType)Enum.Parse(typeof(ScheduleRuleConditionTargetType), condition.ConditionTargetType);
            TargetId = condition.TargetID;
        }

        public async Task<bool> IsMet(int territoryId, int softwareId)
        {
            IEnumerable<eSoftwareGroupDetail> softwareGroupDetails;
            IEnumerable<eTerritoryGroupDetail> territoryGroupDetails;

            switch (TargetType)
            {
                case ScheduleRuleConditionTargetType.Software:
                    return TargetId == softwareId;
                case ScheduleRuleConditionTargetType.Territory:
                    return TargetId == territoryId;
                case ScheduleRuleConditionTargetType.SoftwareGroup:
                    // The getter is called again on every evaluation, with this condition's group
                    // ID.
                    softwareGroupDetails = (await SoftwareGroupDetailGetter(TargetId));
                    return softwareGroupDetails.Any(detail => detail.SoftwareID == softwareId);
                case ScheduleRuleConditionTargetType.TerritoryGroup:
                    territoryGroupDetails = (await TerritoryGroupDetailGetter(TargetId));
                    return territoryGroupDetails.Any(detail => detail.TerritoryID == territoryId);
            }

            // Reached only for enum values outside the four handled members, which never match.
            return false;
        }
    }
}
