/*
 * Page channel: Email is 0, ShortMessageService 1, the reverse of PageTargetType.
 */
namespace evlalin;

public enum PageType
{
    Email = 0,
    ShortMessageService
}
