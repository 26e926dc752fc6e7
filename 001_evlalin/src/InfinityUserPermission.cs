/*
 * User permission level: User is 0, the unset default, and Admin is 1.
 */
namespace evlalin;

public enum InfinityUserPermission
{
    User,
    Admin
}
