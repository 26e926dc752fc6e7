namespace evlalin;

/// <summary>
/// Describes Storage location of key
/// </summary>
public enum KeyStorage
{
    Office,
    Home,
    Locker,
    Warehouse
}
