/*
 * Checks OlsenTimeZones conversion in both directions, then the static TimeZones tables that
 * CoreRows.InitTzAsync fills from the server, on which every lookup in the second test depends.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class TimeZoneTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public TimeZoneTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public void OlsenNamesMapBothWays()
        {
            Assert.True(OlsenTimeZones.TryConvertOlsenTimeZoneToWindowsTimeZone("america/toronto", out var windows));
            Assert.Equal("Eastern Standard Time", windows);
            // The test does not fix which Olsen name comes back; it only has to convert back to
            // the same Windows id.
            Assert.True(OlsenTimeZones.TryConvertWindowsTimeZoneToOlsenTimeZone("Eastern Standard Time", out var olsen));
            Assert.True(OlsenTimeZones.TryConvertOlsenTimeZoneToWindowsTimeZone(olsen, out windows));
            Assert.Equal("Eastern Standard Time", windows);
            Assert.False(OlsenTimeZones.TryConvertOlsenTimeZoneToWindowsTimeZone("Mars/Olympus", out _));
        }

        [Fact]
        public async Task TzLoadsZonesAndAliasesFromTheServer()
        {
            var access = await m_Server.LoginAsync();
            await CoreRows.InitTzAsync(access);
            Assert.Equal("Eastern Standard Time", TimeZones.GetTimeZone("est5edt").Id);
            Assert.Equal("Pacific Standard Time", TimeZones.Default.Id);
            // An unknown zone gives null, whereas an unknown country throws.
            Assert.Null(TimeZones.GetTimeZone("Mars Standard Time"));
            // Country names match regardless of case, and the Try form also ignores surrounding
            // spaces.
            Assert.Equal(3, TimeZones.GetTimeZonesForCountry("canada").Count);
            Assert.True(TimeZones.TryGetTimeZonesForCountry(" united states ", out _));
            Assert.Throws<ArgumentException>(() => TimeZones.GetTimeZonesForCountry("Atlantis"));
        }
    }
}
