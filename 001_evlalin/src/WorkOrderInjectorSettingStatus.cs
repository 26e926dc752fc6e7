/*
 * Injector setting state; the unset value 0 reads as Active.
 */
namespace evlalin;

public enum WorkOrderInjectorSettingStatus
{
    Active,
    Inactive
}
