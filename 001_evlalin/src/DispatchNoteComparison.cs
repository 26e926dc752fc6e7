namespace evlalin;

// The enumeration values written out and sent to the client,
// do not change the value assigned. 
public enum DispatchNoteComparison
{
    Equal = 0,
    NotEqual = 1
}
