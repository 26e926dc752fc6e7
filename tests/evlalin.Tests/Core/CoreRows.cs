using System;
using System.Threading.Tasks;

namespace evlalin.Tests.Core
{
    /// <summary>
    /// Rows several Core tests share. Tz is one instance for the whole process, so every test
    /// that needs it loads the same three zones (North American rules since 2007, as a Windows
    /// registry would serialize them).
    /// </summary>
    static class CoreRows
    {
        public static async Task InitTzAsync(Access access)
        {
            if ((await access.ReadAll<eTimeZone>()).Count > 0)
            {
                await Tz.InitializeAsync(access);
                return;
            }
            var rule = TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(new DateTime(2007, 1, 1), DateTime.MaxValue.Date, TimeSpan.FromHours(1),
                TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 2, 0, 0), 3, 2, DayOfWeek.Sunday),
                TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 2, 0, 0), 11, 1, DayOfWeek.Sunday));
            foreach (var (name, hours) in new[] { ("Eastern", -5), ("Central", -6), ("Pacific", -8) })
            {
                var zone = TimeZoneInfo.CreateCustomTimeZone(name + " Standard Time", TimeSpan.FromHours(hours), $"(UTC{hours:00}:00) {name} Time (US & Canada)",
                    name + " Standard Time", name + " Daylight Time", new[] { rule });
                await access.Insert(new eTimeZone { TimeZoneID = zone.Id, SerializedString = zone.ToSerializedString() });
            }
            await access.Insert(new eTimeZoneAlias { TimeZoneID = "Eastern Standard Time", Alias = "EST5EDT" });
            await Tz.InitializeAsync(access, message => throw new InvalidOperationException(message));
        }
    }
}
