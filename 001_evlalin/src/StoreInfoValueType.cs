/*
 * How a store info value is typed, from PlainText 0 to Integer 6.
 */
namespace evlalin;

public enum StoreInfoValueType
{
    PlainText,
    LongText,
    Date,
    PhoneNumber,
    EmailAddress,
    Url,
    Integer
}
