// Stands in for Xamarin.Essentials.VersionTracking: remembers every app version and build that has
// run, kept in its own Preferences store as Essentials does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        private const string SharedName = "xamarinessentials.versiontracking";
        private const string VersionsKey = "VersionTracking.Versions";
        private const string BuildsKey = "VersionTracking.Builds";

        /// <summary>
        /// Adds the running version and build to the history when they are new to it.
        /// </summary>
        public static void Track()
        {
            var name = (Assembly.GetEntryAssembly() ?? typeof(VersionTracking).Assembly).GetName();
            var version = name.Version ?? new System.Version(1, 0);
            Add(VersionsKey, version.ToString(3));
            Add(BuildsKey, version.Revision < 0 ? "0" : version.Revision.ToString());
        }

        private static void Add(string key, string value)
        {
            var history = new List<string>((Preferences.Get(key, null, SharedName) ?? "").Split('|').Where(v => v.Length > 0));
            if (history.Contains(value))
                return;
            history.Add(value);
            Preferences.Set(key, string.Join("|", history), SharedName);
        }
    }
}
