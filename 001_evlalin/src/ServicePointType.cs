namespace evlalin;

/// <summary>
/// The service point types supported by desktop
/// </summary>
public enum ServicePointType
{
    FreshService,
    ServiceNow,
    Abmis
}
