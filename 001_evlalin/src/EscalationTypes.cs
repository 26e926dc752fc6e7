namespace evlalin;

/// <summary>
/// Types of escalation automatically triggered by system
/// </summary>
public enum EscalationTypes
{
    /// <summary>
    /// Indicates that a WorkOrder's EstimatedTimeOfArrival has not been set
    /// </summary>
    EtaNotSet
}
