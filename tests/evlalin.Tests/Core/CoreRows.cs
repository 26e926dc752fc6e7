using System;
using System.Threading.Tasks;

namespace evlalin.Tests.Core
{
    /// <summary>
    /// Rows several Core tests share. Tz is one instance for the whole process, so every test
    /// that needs it loads the same two zones.
    /// </summary>
    static class CoreRows
    {
        public static async Task InitTzAsync(Access access)
        {
            foreach (var id in new[] { "Eastern Standard Time", "Pacific Standard Time" })
                await access.Insert(new eTimeZone { TimeZoneID = id, SerializedString = TimeZoneInfo.FindSystemTimeZoneById(id).ToSerializedString() });
            await access.Insert(new eTimeZoneAlias { TimeZoneID = "Eastern Standard Time", Alias = "EST5EDT" });
            await Tz.InitializeAsync(access);
        }
    }
}
