/*
 * Loads message files for six fixed cultures from an assembly into Culture's registry.
 */
using System.Globalization;
using System.Reflection;

namespace System.Globalization
{
    public static class CultureLoader
    {
        public static void LoadCultures(this Assembly a, string ns)
        {
            string[] names = new string[] { "en-CA", "en-US", "fr-CA", "zh-Hant", "zh-Hans", "ko-KR" };
            foreach (var name in names)
            {
                // Example: "en-US" has the English name "English (United States)", which gives
                // "English__United_States_"; ns is prepended with no separator.
                var cultureName = new CultureInfo(name).EnglishName.Replace(" ", "_").Replace("(", "_").Replace(")", "_");
                var fileName = ns + cultureName + ".txt";
                var lines = a.ReadText(fileName).Split<string>(Environment.NewLine);
                Culture.Load(name, lines.ToArray());
            }
        }
    }
}
