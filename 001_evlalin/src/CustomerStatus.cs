/*
 * Customer state, Active (0) or Suspended (1); an unset value reads as Active.
 */
namespace evlalin;

public enum CustomerStatus
{
    Active,

    Suspended
}
