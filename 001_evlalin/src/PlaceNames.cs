using System;
using System.Collections.Generic;
using System.Linq;

namespace evlalin
{
    /// <summary>
    /// Names and postal abbreviations of countries, Canadian provinces and territories, and states and territories of
    /// the United States. Lookups ignore case and surrounding white space.
    /// </summary>
    public static class PlaceNames
    {
        private static readonly Dictionary<string, string> UnitedStatesAbbreviationToName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "AL", "Alabama" }, { "AK", "Alaska" }, { "AZ", "Arizona" }, { "AR", "Arkansas" }, { "CA", "California" },
            { "CO", "Colorado" }, { "CT", "Connecticut" }, { "DE", "Delaware" }, { "DC", "District of Columbia" },
            { "FL", "Florida" }, { "GA", "Georgia" }, { "HI", "Hawaii" }, { "ID", "Idaho" }, { "IL", "Illinois" },
            { "IN", "Indiana" }, { "IA", "Iowa" }, { "KS", "Kansas" }, { "KY", "Kentucky" }, { "LA", "Louisiana" },
            { "ME", "Maine" }, { "MD", "Maryland" }, { "MA", "Massachusetts" }, { "MI", "Michigan" }, { "MN", "Minnesota" },
            { "MS", "Mississippi" }, { "MO", "Missouri" }, { "MT", "Montana" }, { "NE", "Nebraska" }, { "NV", "Nevada" },
            { "NH", "New Hampshire" }, { "NJ", "New Jersey" }, { "NM", "New Mexico" }, { "NY", "New York" },
            { "NC", "North Carolina" }, { "ND", "North Dakota" }, { "OH", "Ohio" }, { "OK", "Oklahoma" }, { "OR", "Oregon" },
            { "PA", "Pennsylvania" }, { "RI", "Rhode Island" }, { "SC", "South Carolina" }, { "SD", "South Dakota" },
            { "TN", "Tennessee" }, { "TX", "Texas" }, { "UT", "Utah" }, { "VT", "Vermont" }, { "VA", "Virginia" },
            { "WA", "Washington" }, { "WV", "West Virginia" }, { "WI", "Wisconsin" }, { "WY", "Wyoming" },
            { "AS", "American Samoa" }, { "GU", "Guam" }, { "MP", "Northern Mariana Islands" }, { "PR", "Puerto Rico" },
            { "VI", "United States Virgin Islands" }, { "UM", "United States Minor Outlying Islands" },
        };

        private static readonly Dictionary<string, string> CanadaAbbreviationToName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "AB", "Alberta" }, { "BC", "British Columbia" }, { "MB", "Manitoba" }, { "NB", "New Brunswick" },
            { "NL", "Newfoundland and Labrador" }, { "NS", "Nova Scotia" }, { "NT", "Northwest Territories" },
            { "NU", "Nunavut" }, { "ON", "Ontario" }, { "PE", "Prince Edward Island" }, { "QC", "Quebec" },
            { "SK", "Saskatchewan" }, { "YT", "Yukon" },
        };

        /// <summary>
        /// Every sub-national name, and the other spellings in use, to its abbreviation.
        /// </summary>
        private static readonly Dictionary<string, string> SubNationalNameToAbbreviation =
            UnitedStatesAbbreviationToName.Concat(CanadaAbbreviationToName)
                .Select(pair => new KeyValuePair<string, string>(pair.Value, pair.Key))
                .Concat(new Dictionary<string, string>
                {
                    { "Québec", "QC" }, { "Newfoundland", "NL" }, { "Yukon Territory", "YT" },
                    { "Washington DC", "DC" }, { "Washington, D.C.", "DC" }, { "U.S. Virgin Islands", "VI" },
                })
                .ToDictionary(pair => pair.Key, pair => pair.Value, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Other names of countries, to the name the rest of the code compares against.
        /// </summary>
        private static readonly Dictionary<string, string> CountryAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "CA", "Canada" }, { "CAN", "Canada" },
            { "US", "United States" }, { "USA", "United States" }, { "U.S.", "United States" }, { "U.S.A.", "United States" },
            { "United States of America", "United States" }, { "America", "United States" },
            { "MX", "Mexico" }, { "MEX", "Mexico" }, { "México", "Mexico" },
            { "UK", "United Kingdom" }, { "GB", "United Kingdom" }, { "Great Britain", "United Kingdom" },
            { "AT", "Austria" }, { "CG", "Republic of the Congo" }, { "Congo", "Republic of the Congo" },
            { "Congo-Brazzaville", "Republic of the Congo" }, { "WS", "Samoa" }, { "IS", "Iceland" },
            { "NZ", "New Zealand" }, { "HT", "Haiti" }, { "KN", "Saint Kitts and Nevis" }, { "St. Kitts and Nevis", "Saint Kitts and Nevis" },
        };

        /// <summary>
        /// Gets the usual name of a country given under another name or code, or in another case (e.g. "USA" and
        /// "united states" give "United States"); any other name comes back trimmed, and null stays null.
        /// </summary>
        public static string NormalizeCountryName(string country)
        {
            if (country == null) return null;
            country = country.Trim();
            return CountryAliases.TryGetValue(country, out var name) ? name
                : CountryAliases.Values.FirstOrDefault(usual => usual.Equals(country, StringComparison.OrdinalIgnoreCase)) ?? country;
        }

        /// <summary>
        /// Gets the name of a state or territory of the United States from its two-letter abbreviation.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown for an unknown abbreviation.</exception>
        public static string StatesAndTerritoriesOfTheUnitedStatesAbbreviationToName(string abbreviation)
        {
            if (abbreviation != null && UnitedStatesAbbreviationToName.TryGetValue(abbreviation.Trim(), out var name))
                return name;
            throw new ArgumentException($"`{abbreviation}' is not the abbreviation of a state or territory of the United States.", nameof(abbreviation));
        }

        /// <summary>
        /// Gets the abbreviation of a Canadian province or territory or a state or territory of the United States,
        /// given its name or its abbreviation.
        /// </summary>
        /// <param name="passThroughUnknown">Whether an unknown name comes back as given, instead of throwing.</param>
        /// <exception cref="ArgumentException">Thrown for an unknown name when <paramref name="passThroughUnknown"/> is false.</exception>
        public static string AnySubNationalNameToAbbreviation(string name, bool passThroughUnknown)
        {
            if (TryConvertAnySubNationalNameToAbbreviation(name, out var abbreviation))
                return abbreviation;
            if (passThroughUnknown)
                return name;
            throw new ArgumentException($"`{name}' is not a known province, state or territory.", nameof(name));
        }

        /// <summary>
        /// As <see cref="AnySubNationalNameToAbbreviation"/>; returns false, and the name unchanged, when it is unknown.
        /// </summary>
        public static bool TryConvertAnySubNationalNameToAbbreviation(string name, out string abbreviation)
        {
            var trimmed = name?.Trim() ?? "";
            if (SubNationalNameToAbbreviation.TryGetValue(trimmed, out abbreviation))
                return true;
            if (UnitedStatesAbbreviationToName.ContainsKey(trimmed) || CanadaAbbreviationToName.ContainsKey(trimmed))
            {
                abbreviation = trimmed.ToUpperInvariant();
                return true;
            }
            abbreviation = name;
            return false;
        }

        /// <summary>
        /// Gets the name of a Canadian province or territory or a state or territory of the United States from its
        /// abbreviation; returns false, and the abbreviation unchanged, when it is unknown.
        /// </summary>
        public static bool TryConvertAnySubNationalAbbreviationToName(string abbreviation, out string name)
        {
            var trimmed = abbreviation?.Trim() ?? "";
            if (CanadaAbbreviationToName.TryGetValue(trimmed, out name) || UnitedStatesAbbreviationToName.TryGetValue(trimmed, out name))
                return true;
            name = abbreviation;
            return false;
        }
    }
}
