/*
 * Picks a TimeZoneInfo for a location given as country, province or state, and city, by exact,
 * case-sensitive name matching against fixed tables of Windows zone ids resolved through
 * Tz.Instance. For Canadian provinces that span several zones, it instead asks the store table
 * which listed zone stores in the same city use most, and falls back to the first listed zone. An
 * unknown country, or an unknown Canadian or US region, yields null, while any unlisted Mexican
 * state gets Mexico's central zone. Only the Canadian path queries the database.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Data;

namespace evlalin.Tools
{
	public class TimeZoneGuesser
	{
		public Access Access { get; private set; }

		/// <summary>
		/// The Access is required up front because MakeStatisticalGuess queries through it.
		/// </summary>
		public TimeZoneGuesser(Access access)
		{
			if (access == null)
				throw new System.ArgumentNullException(nameof(access));
			this.Access = access;
		}

		public async Task<System.TimeZoneInfo> Guess(eWorkOrder workOrderHeader)
		{
			if (workOrderHeader == null)
				throw new System.ArgumentNullException(nameof(workOrderHeader));
			// Uses the header's Country, Province and City exactly as stored, so a difference in
			// spelling or casing such as "canada" falls through to null.
			return await Guess(workOrderHeader.Country, workOrderHeader.Province, workOrderHeader.City);
		}

		public async Task<System.TimeZoneInfo> Guess(string country, string province, string city)
		{
			switch (country)
			{
				case "Canada":
					return await GuessInCanada(province, city);
				case "United States":
					return GuessInAmerica(province, city);
				case "Mexico":
					return GuessInMexico(province, city);
				
				case "United Kingdom":
					return Tz.Instance.GetInfo("GMT Standard Time");
				case "Republic of the Congo":
					return Tz.Instance.GetInfo("W. Central Africa Standard Time");
				case "Samoa":
					return Tz.Instance.GetInfo("Samoa Standard Time");
				case "Iceland":
					return Tz.Instance.GetInfo("Greenwich Standard Time");
				case "New Zealand":
					return Tz.Instance.GetInfo("New Zealand Standard Time");
				case "Haiti":
					return Tz.Instance.GetInfo("Haiti Standard Time");
				case "Saint Kitts and Nevis":
					return Tz.Instance.GetInfo("SA Western Standard Time");

				default:
					return null;
			}
		}
		
		private async Task<System.TimeZoneInfo> GuessInCanada(string province, string city)
		{
			switch (province)
			{
				case "British Columbia":
					// The first option listed is the fallback when no store in that city uses any
					// listed zone, so order matters: here Pacific wins by default.
					return await MakeStatisticalGuess("Canada", province, city, "Pacific Standard Time", "Mountain Standard Time", "US Mountain Standard Time");
				case "Alberta":
					return Tz.Instance.GetInfo("Mountain Standard Time");
				case "Saskatchewan":
					return await MakeStatisticalGuess("Canada", province, city, "Canada Central Standard Time", "Mountain Standard Time");
				case "Manitoba":
					return Tz.Instance.GetInfo("Central Standard Time");
				case "Ontario":
					return await MakeStatisticalGuess("Canada", province, city, "Eastern Standard Time", "Central Standard Time");
				case "Quebec":
					return await MakeStatisticalGuess("Canada", province, city, "Eastern Standard Time", "SA Western Standard Time");
				case "New Brunswick":
				case "Nova Scotia":
				case "Prince Edward Island":
					return Tz.Instance.GetInfo("Atlantic Standard Time");
				case "Newfoundland and Labrador":
					return await MakeStatisticalGuess("Canada", province, city, "Newfoundland Standard Time", "Atlantic Standard Time");
				case "Yukon":
					return Tz.Instance.GetInfo("US Mountain Standard Time");
				case "Northwest Territories":
					return Tz.Instance.GetInfo("Mountain Standard Time");
				case "Nunavut":
					// Nunavut lists four candidates, with Eastern as the default.
					return await MakeStatisticalGuess("Canada", province, city, "Eastern Standard Time", "Central Standard Time", "Mountain Standard Time", "SA Pacific Standard Time");
				default:
					return null;
			}
		}
		
		/// <summary>
		/// A state split between zones gets the zone most of its people live in.
		/// </summary>
		private System.TimeZoneInfo GuessInAmerica(string state, string city)
		{
			// City is accepted but unused; only the state name decides, and any unlisted state
			// yields null.
			switch (state)
			{
				case "Connecticut": case "Delaware": case "District of Columbia": case "Florida": case "Georgia":
				case "Kentucky": case "Maine": case "Maryland": case "Massachusetts": case "Michigan":
				case "New Hampshire": case "New Jersey": case "New York": case "North Carolina": case "Ohio":
				case "Pennsylvania": case "Rhode Island": case "South Carolina": case "Vermont": case "Virginia":
				case "West Virginia":
					return Tz.Instance.GetInfo("Eastern Standard Time");
				case "Indiana":
					return Tz.Instance.GetInfo("US Eastern Standard Time");
				case "Alabama": case "Arkansas": case "Illinois": case "Iowa": case "Kansas": case "Louisiana":
				case "Minnesota": case "Mississippi": case "Missouri": case "Nebraska": case "North Dakota":
				case "Oklahoma": case "South Dakota": case "Tennessee": case "Texas": case "Wisconsin":
					return Tz.Instance.GetInfo("Central Standard Time");
				case "Colorado": case "Idaho": case "Montana": case "New Mexico": case "Utah": case "Wyoming":
					return Tz.Instance.GetInfo("Mountain Standard Time");
				case "Arizona":
					return Tz.Instance.GetInfo("US Mountain Standard Time");
				case "California": case "Nevada": case "Oregon": case "Washington":
					return Tz.Instance.GetInfo("Pacific Standard Time");
				case "Alaska":
					return Tz.Instance.GetInfo("Alaskan Standard Time");
				case "Hawaii":
					return Tz.Instance.GetInfo("Hawaiian Standard Time");
				case "Puerto Rico": case "U.S. Virgin Islands":
					return Tz.Instance.GetInfo("SA Western Standard Time");
				case "Guam": case "Northern Mariana Islands":
					return Tz.Instance.GetInfo("West Pacific Standard Time");
				case "American Samoa":
					return Tz.Instance.GetInfo("UTC-11");
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Most of Mexico keeps central time; the states listed keep another.
		/// </summary>
		private System.TimeZoneInfo GuessInMexico(string state, string city)
		{
			switch (state)
			{
				case "Baja California":
					return Tz.Instance.GetInfo("Pacific Standard Time (Mexico)");
				case "Sonora":
					return Tz.Instance.GetInfo("US Mountain Standard Time");
				case "Baja California Sur": case "Sinaloa": case "Nayarit":
					return Tz.Instance.GetInfo("Mountain Standard Time (Mexico)");
				case "Quintana Roo":
					return Tz.Instance.GetInfo("Eastern Standard Time (Mexico)");
				default:
					// A null or misspelled state also lands here.
					return Tz.Instance.GetInfo("Central Standard Time (Mexico)");
			}
		}

		/// <summary>
		/// Stores grouped by zone come back ordered by count, largest first, and the first zone
		/// that is also in options is taken. For Ontario with rows (Central Standard Time, 5) and
		/// (Eastern Standard Time, 3) the result is Central; with only (Pacific Standard Time, 7)
		/// no row qualifies, so options[0], Eastern, is used. A null or non-text TimeZone becomes
		/// null through the as cast and never matches.
		/// </summary>
		private async Task<System.TimeZoneInfo> MakeStatisticalGuess(string country, string provinceOrState, string city, params string[] options)
		{
			var dataset = await Access.QuerySet()
				.Query(
					@"SELECT [TimeZone], COUNT([StoreID]) AS [Count]
                      FROM [eStore]
                      WHERE [Country] = {0}
                        AND [Province] = {1}
                        AND [City] = {2}
                      GROUP BY [TimeZone]
                      ORDER BY [Count] DESC",
					country, provinceOrState, city)
				.Fetch();
			var table = dataset.Tables["eStore"];
			var id = table.Rows
				.Cast<DataRow>()
				.Select(row => row["TimeZone"] as string)
				.Where(tz => options.Contains(tz))
				.FirstOrDefault() ?? options[0];
			return Tz.Instance.GetInfo(id);
		}
	}
}
