/*
 * Tests TaxCodeGuesser and TimeZoneGuesser. They pick a value for a location from stored tax
 * codes, from the time zones of stores in the same city, and from fallbacks by province or
 * country.
 */
using System;
using System.Threading.Tasks;
using evlalin.Tools;
using Xunit;

namespace evlalin.Tests.Core
{
    public class GuesserTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public GuesserTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task TaxCodeIsTheProvincesOwnOrTheMostCommonInTheCity()
        {
            var access = await m_Server.LoginAsync();
            // Quebec has a province-wide code 40, with an empty City, and a Montreal code 41.
            // Montreal is asserted to get 40.
            await access.Insert(new eTaxCode { TaxCodeID = 40, Country = "Canada", Province = "Quebec", City = "" });
            await access.Insert(new eTaxCode { TaxCodeID = 41, Country = "Canada", Province = "Quebec", City = "Montreal" });
            // Austin has two stores with code 20 and one with 21, so 20 wins. The work-order
            // overload uses the order's Country, Province and City.
            foreach (var (id, code) in new[] { (1, 20), (2, 20), (3, 21) })
                await access.Insert(new eStore { StoreID = 500 + id, Country = "United States", Province = "Texas", City = "Austin", TaxCodeID = code });

            var guesser = new TaxCodeGuesser(access);
            Assert.Equal(40, await guesser.Guess("Canada", "Quebec", "Montreal"));
            Assert.Equal(20, await guesser.Guess(new eWorkOrder { Country = "United States", Province = "Texas", City = "Austin" }));
            // Ohio has neither a tax code row nor stores, and the guess is 0.
            Assert.Equal(0, await guesser.Guess("United States", "Ohio", "Dayton"));
        }

        [Fact]
        public async Task TimeZoneIsTheMostCommonListedZoneInTheCity()
        {
            var access = await m_Server.LoginAsync();
            // Kenora has Central twice, Eastern once and Pacific three times. Central is asserted
            // despite Pacific's count.
            foreach (var (id, zone) in new[] { (1, "Central Standard Time"), (2, "Central Standard Time"), (3, "Eastern Standard Time"), (4, "Pacific Standard Time"), (5, "Pacific Standard Time"), (6, "Pacific Standard Time") })
                await access.Insert(new eStore { StoreID = 600 + id, Country = "Canada", Province = "Ontario", City = "Kenora", TimeZone = zone });

            var guesser = new TimeZoneGuesser(access);
            Assert.Equal("Central Standard Time", (await guesser.Guess("Canada", "Ontario", "Kenora")).Id);
            // Cities without stores fall back by province: Ottawa to Eastern, Victoria to Pacific,
            // Austin in Texas to Central, and a work order in Ohio with no city to Eastern.
            Assert.Equal("Eastern Standard Time", (await guesser.Guess("Canada", "Ontario", "Ottawa")).Id);
            Assert.Equal("Pacific Standard Time", (await guesser.Guess("Canada", "British Columbia", "Victoria")).Id);
            Assert.Equal("Central Standard Time", (await guesser.Guess("United States", "Texas", "Austin")).Id);
            Assert.Equal("Eastern Standard Time", (await guesser.Guess(new eWorkOrder { Country = "United States", Province = "Ohio" })).Id);
            // An unknown province or an unknown country gives null.
            Assert.Null(await guesser.Guess("United States", "Atlantis", ""));
            Assert.Null(await guesser.Guess("Atlantis", "", ""));
        }

        [Fact]
        public async Task SaskatchewanWithoutStoresGetsCentralTimeWithoutDaylightSaving()
        {
            var access = await m_Server.LoginAsync();
            foreach (var (name, hours) in new[] { ("Canada Central", -6), ("Mountain", -7) })
            {
                // This overload of CreateCustomTimeZone takes no adjustment rules, so neither zone
                // observes daylight saving.
                var zone = TimeZoneInfo.CreateCustomTimeZone(name + " Standard Time", TimeSpan.FromHours(hours), name, name + " Standard Time");
                await access.Insert(new eTimeZone { TimeZoneID = zone.Id, SerializedString = zone.ToSerializedString() });
            }
            // Tz.InitializeAsync runs after the rows exist, so it loads the two new zones.
            await Tz.InitializeAsync(access);

            var guesser = new TimeZoneGuesser(access);
            // Regina has no stores and gets the Canada Central zone, not Mountain.
            Assert.Equal("Canada Central Standard Time", (await guesser.Guess("Canada", "Saskatchewan", "Regina")).Id);
        }
    }
}
