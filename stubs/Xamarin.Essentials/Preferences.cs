// Stands in for Xamarin.Essentials.Preferences: string values under keys, kept in a JSON file in
// the app's storage (FileSystem.RootDirectory/shared_prefs) as Android keeps SharedPreferences.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly object m_lock = new object();

        public static string Get(string key, string defaultValue) => Get(key, defaultValue, null);

        public static void Set(string key, string value) => Set(key, value, null);

        /// <summary>
        /// Reads the key from the named store (null: the app's default store).
        /// </summary>
        public static string Get(string key, string defaultValue, string sharedName)
        {
            lock (m_lock)
            {
                return Load(sharedName).TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        /// <summary>
        /// Writes the key to the named store; a null value removes the key, as Essentials does.
        /// </summary>
        public static void Set(string key, string value, string sharedName)
        {
            lock (m_lock)
            {
                var values = Load(sharedName);
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                File.WriteAllText(PathOf(sharedName), JsonSerializer.Serialize(values));
            }
        }

        private static string PathOf(string sharedName)
        {
            return Path.Combine(FileSystem.Folder("shared_prefs"), (sharedName ?? "xamarinessentials") + ".json");
        }

        private static Dictionary<string, string> Load(string sharedName)
        {
            var path = PathOf(sharedName);
            if (!File.Exists(path))
                return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
        }
    }
}
