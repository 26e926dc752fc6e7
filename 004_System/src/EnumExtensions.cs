/*
 * Turns enum names into spaced words and parses them back; ToEnum strips spaces and ignores case,
 * so "foo bar" yields FooBar.
 */
namespace System
{
    public static class EnumExtensions
    {
        public static string Format(this Enum value)
        {
            return value.ToString().NormalizeWords();
        }

        public static T ToEnum<T>(this string s)
        {
            var s2 = s.Replace(" ", "");
            return (T)Enum.Parse(typeof(T), s2, true);
        }
    }
}
