namespace evlalin
{
    /// <summary>
    /// The priroity of target schedules is as shown (in sequence) as follows:
    /// Software, SoftwareGroup, Territory, TerritoryGroup
    /// </summary>
    public enum ScheduleTargetType
    {
        /// <summary>
        /// The declaration order matches the priority in the summary, so a lower value has higher
        /// priority.
        /// </summary>
        Software,
        SoftwareGroup,
        Territory,
        TerritoryGroup
    }
}
