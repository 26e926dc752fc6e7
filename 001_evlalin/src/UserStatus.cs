/*
 * User state over int; the unset value 0 reads as Active.
 */
namespace evlalin;

public enum UserStatus : int
{
    Active,
    Suspended
}
