/*
 * Item categories: hardware, software, maintenance, other, valued 0 to 3.
 */
namespace evlalin;

public enum ItemType
{
    Hardware,
    Software,
    Maintenance,
    Other
}
