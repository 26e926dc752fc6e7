/*
 * Page channel: ShortMessageService is 0, Email 1, the reverse of PageType.
 */
namespace evlalin;

public enum PageTargetType
{
    ShortMessageService = 0,
    Email = 1
}
