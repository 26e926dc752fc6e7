/*
 * Item origins with explicit values 3 to 10; none is 0, so the default matches nothing.
 */
namespace evlalin;

public enum ItemSource
{
    ScanSource = 10,
    Synnex = 9,
    BlueStar = 8,
    LinHaw = 7,
    Ingram = 6,
    Squirrel = 5,
    MettlerToledo = 4,
    GenPos = 3
}
