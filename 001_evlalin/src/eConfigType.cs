namespace evlalin;

/// <summary>
/// Names of settings kept in <see cref="eSetting"/>, read with <see cref="Config.Get"/>.
/// </summary>
public enum eConfigType
{
    parts_email
}
