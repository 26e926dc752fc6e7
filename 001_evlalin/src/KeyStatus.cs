namespace evlalin;

/// <summary>
/// Describes KeyStatus
/// </summary>
public enum KeyStatus
{
    Carrying,
    Stored,
    NA
}
