namespace evlalin;

// The enumeration values written out and sent to the client,
// do not change the value assigned. 
public enum PartsRequestUrgency
{
    /// <summary>
    /// Sent to clients. High is 0, so a lower number means more urgent.
    /// </summary>
    High = 0,
    Normal = 1,
    Low = 2
}
