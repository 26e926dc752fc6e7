/*
 * Sort order; the unset value 0 is Ascending.
 */
namespace evlalin;

public enum SortingDirection
{
    Ascending,
    Descending
}
