/*
 * Customer user permissions; only UserAdministration, value 0, is defined.
 */
namespace evlalin;

public enum CustomerUserPermission
{
    UserAdministration
}
