using System;
using System.Collections.Generic;
using System.Linq;

namespace evlalin
{
    /// <summary>
    /// Convenience class for named time zones, particularly in North America.
    /// </summary>
    public static class TimeZones
    {
        /// <summary>
        /// Name of the default time zone, as used in calls to <see cref="GetTimeZone(string)" />.
        /// </summary>
        public static string DefaultName
        {
            get
            {
                // This string must match a name or alias loaded into Tz; if it does not, Default
                // returns null rather than throwing.
                return "Pacific Standard Time";
            }
        }

        /// <summary>
        /// Gets the default time zone, using the name returned by the <see cref="DefaultName" /> property.
        /// </summary>
        public static TimeZoneInfo Default
        {
            get
            {
                // Throws InvalidOperationException if Tz has not been initialized, and returns
                // null when the default name is not among the loaded names.
                return Tz.Instance.GetInfo(DefaultName);
            }
        }

        /// <summary>
        /// Gets the time zone for the specified name or ID.
        /// </summary>
        public static TimeZoneInfo GetTimeZone(string timeZoneNameOrId)
        {
            // Lookup is case-insensitive through upper-casing and accepts the ID, standard,
            // daylight or display name, or any database alias. Returns null when nothing matches,
            // including for a null name.
            return Tz.Instance.GetInfo(timeZoneNameOrId);
        }

        /// <summary>
        /// Time zone names associated with North and South America.
        /// </summary>
        public static ISet<string> NorthAndSouthAmericanTimeZoneNames
        {
            get
            {
                // A new set is built on every read, so callers may modify the result without
                // affecting later reads. Names listed twice collapse to one entry in the set.
                return new HashSet<string>()
                    {
                        "Alaskan Standard Time",
                        "Argentina Standard Time",
                        "Paraguay Standard Time",
                        "Bahia Standard Time",
                        "SA Pacific Standard Time",
                        "Argentina Standard Time",
                        "Venezuela Standard Time",
                        "SA Eastern Standard Time",
                        "Central Standard Time",
                        "Mountain Standard Time (Mexico)",
                        "Central Brazilian Standard Time",
                        "Mountain Standard Time",
                        "SA Eastern Standard Time",
                        "Greenland Standard Time",
                        "Central America Standard Time",
                        "Atlantic Standard Time",
                        "US Eastern Standard Time",
                        "SA Western Standard Time",
                        "Pacific Standard Time",
                        "Mexico Standard Time",
                        "Montevideo Standard Time",
                        "Eastern Standard Time",
                        "US Mountain Standard Time",
                        "Canada Central Standard Time",
                        "Pacific Standard Time (Mexico)",
                        "Pacific SA Standard Time",
                        "E. South America Standard Time",
                        "Newfoundland Standard Time",
                        "Pacific Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with Canada.
        /// </summary>
        public static ISet<string> CanadianTimeZoneNames
        {
            get
            {
                // Names here are matched against each zone's StandardName in GetTimeZones, so a
                // name absent from the loaded database simply contributes no zone.
                return new HashSet<string>()
                    {
                        "Atlantic Standard Time",
                        "Eastern Standard Time",
                        "Canada Central Standard Time",
                        "Central Standard Time",
                        "Mountain Standard Time",
                        "US Mountain Standard Time",
                        "Newfoundland Standard Time",
                        "SA Pacific Standard Time",
                        "SA Western Standard Time",
                        "Pacific Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with the United States of America.
        /// </summary>
        public static ISet<string> UnitedStatesTimeZoneNames
        {
            get
            {
                return new HashSet<string>()
                    {
                        "Alaskan Standard Time",
                        "US Eastern Standard Time",
                        "US Mountain Standard Time",
                        "Mountain Standard Time",
                        "Central Standard Time",
                        "Eastern Standard Time",
                        "Pacific Standard Time",
                        "Hawaiian Standard Time",
                        "West Pacific Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with Mexico.
        /// </summary>
        public static ISet<string> MexicanTimeZoneNames
        {
            get
            {
                return new HashSet<string>()
                    {
                        "Mexico Standard Time",
                        "Central Standard Time (Mexico)",
                        "Eastern Standard Time (Mexico)",
                        "US Mountain Standard Time",
                        "Mountain Standard Time (Mexico)",
                        "Mountain Standard Time",
                        "Central Standard Time",
                        "Pacific Standard Time (Mexico)",
                        "Pacific Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with Britain.
        /// </summary>
        public static ISet<string> BritishTimeZoneNames
        {
            get
            {
                return new HashSet<string>()
                    {
                        "GMT Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with the Republic of the Congo.
        /// </summary>
        public static ISet<string> CongoleseTimeZoneNames
        {
            get
            {
                return new HashSet<string>()
                    {
                        "W. Central Africa Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with Samoa.
        /// </summary>
        public static ISet<string> SamoanTimeZoneNames
        {
            get
            {
                return new HashSet<string>()
                    {
                        "Samoa Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with Iceland.
        /// </summary>
        public static ISet<string> IcelandicTimeZoneNames
        {
            get
            {
                return new HashSet<string>()
                    {
                        "Greenwich Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with New Zealand.
        /// </summary>
        public static ISet<string> NewZealandTimeZoneNames
        {
            get
            {
                return new HashSet<string>()
                    {
                        "New Zealand Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with Saint Kitts and Nevis.
        /// </summary>
        public static ISet<string> KittitianNevisianTimeZoneNames
        {
            get
            {
                return new HashSet<string>()
                    {
                        "Atlantic Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with Austria.
        /// </summary>
        public static ISet<string> AustrianTimeZoneNames
        {
            get
            {
                return new HashSet<string>()
                    {
                        "W. Europe Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zone names associated with Haiti.
        /// </summary>
        public static ISet<string> HaitianTimeZoneNames
        {
            get
            {
                return new HashSet<string>()
                    {
                        "Eastern Standard Time",
                    };
            }
        }

        /// <summary>
        /// Time zones associated with North and South America.
        /// </summary>
        public static ISet<TimeZoneInfo> NorthAndSouthAmericanTimeZones
        {
            get
            {
                // Each read rebuilds the set by scanning every loaded zone, so cache the result if
                // it is read often.
                return GetTimeZones(NorthAndSouthAmericanTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with Canada.
        /// </summary>
        public static ISet<TimeZoneInfo> CanadianTimeZones
        {
            get
            {
                return GetTimeZones(CanadianTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with the United States of America.
        /// </summary>
        public static ISet<TimeZoneInfo> UnitedStatesTimeZones
        {
            get
            {
                return GetTimeZones(UnitedStatesTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with Mexico.
        /// </summary>
        public static ISet<TimeZoneInfo> MexicanTimeZones
        {
            get
            {
                return GetTimeZones(MexicanTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with Britain.
        /// </summary>
        public static ISet<TimeZoneInfo> BritishTimeZones
        {
            get
            {
                return GetTimeZones(BritishTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with the Republic of the Congo.
        /// </summary>
        public static ISet<TimeZoneInfo> CongoleseTimeZones
        {
            get
            {
                return GetTimeZones(CongoleseTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with Samoa.
        /// </summary>
        public static ISet<TimeZoneInfo> SamoanTimeZones
        {
            get
            {
                return GetTimeZones(SamoanTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with Iceland.
        /// </summary>
        public static ISet<TimeZoneInfo> IcelandicTimeZones
        {
            get
            {
                return GetTimeZones(IcelandicTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with New Zealand.
        /// </summary>
        public static ISet<TimeZoneInfo> NewZealandTimeZones
        {
            get
            {
                return GetTimeZones(NewZealandTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with Saint Kitts and Nevis.
        /// </summary>
        public static ISet<TimeZoneInfo> KittitianNevisianTimeZones
        {
            get
            {
                return GetTimeZones(KittitianNevisianTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with Austria.
        /// </summary>
        public static ISet<TimeZoneInfo> AustrianTimeZones
        {
            get
            {
                return GetTimeZones(AustrianTimeZoneNames);
            }
        }

        /// <summary>
        /// Time zones associated with Haiti.
        /// </summary>
        public static ISet<TimeZoneInfo> HaitianTimeZones
        {
            get
            {
                return GetTimeZones(HaitianTimeZoneNames);
            }
        }

        /// <summary>
        /// Gets time zones associated with the specified country. Returns <c>true</c> and
        /// populates <paramref name="timeZones" /> if <paramref name="country" /> is
        /// recognized. Returns <c>false</c> and assigns <c>null</c> to <paramref name="timeZones" />
        /// if <paramref name="country" /> is not recognized.
        /// </summary>
        public static bool TryGetTimeZonesForCountry(string country, out ISet<TimeZoneInfo> timeZones)
        {
            // The switch compares the normalized name with exact, case-sensitive strings, so each
            // case label must match the form that NormalizeCountryName produces.
            switch (PlaceNames.NormalizeCountryName(country))
            {
                case "Canada":
                    timeZones = CanadianTimeZones;
                    return true;

                case "United States":
                    timeZones = UnitedStatesTimeZones;
                    return true;

                case "Mexico":
                    timeZones = MexicanTimeZones;
                    return true;

                case "United Kingdom":
                    timeZones = BritishTimeZones;
                    return true;

                case "Austria":
                    timeZones = AustrianTimeZones;
                    return true;

                case "Republic of the Congo":
                    timeZones = CongoleseTimeZones;
                    return true;

                case "Samoa":
                    timeZones = SamoanTimeZones;
                    return true;

                case "Iceland":
                    timeZones = IcelandicTimeZones;
                    return true;

                case "New Zealand":
                    timeZones = NewZealandTimeZones;
                    return true;

                case "Haiti":
                    timeZones = HaitianTimeZones;
                    return true;

                case "Saint Kitts and Nevis":
                    timeZones = KittitianNevisianTimeZones;
                    return true;

                default:
                    // The out parameter must be assigned on every path; null here signals an
                    // unrecognized country.
                    timeZones = null;
                    return false;
            }
        }

        /// <summary>
        /// Gets the time zones associated with the specified country.
        /// </summary>
        public static ISet<TimeZoneInfo> GetTimeZonesForCountry(string country)
        {
            ISet<TimeZoneInfo> timeZones;
            // An unrecognized country becomes an ArgumentException; a recognized country whose
            // names match no loaded zone instead returns an empty set.
            if (!TryGetTimeZonesForCountry(country, out timeZones))
            {
                throw new ArgumentException(string.Format("no time zones for country: `{0}'", country));
            }

            return timeZones;
        }

        /// <summary>
        /// Matches only on StandardName, not on ID or alias, and compares with the set's own
        /// comparer, which is case-sensitive for the sets defined here. Requires Tz to be
        /// initialized.
        /// </summary>
        private static ISet<TimeZoneInfo> GetTimeZones(ISet<string> validationSet)
        {
            var timeZones = new HashSet<TimeZoneInfo>();
            // Iterates every loaded zone for each call, so cost grows with the number of zones in
            // the database.
            foreach (var timeZone in Tz.Instance.GetAll())
            {
                // A zone is included at most once even if its name appears twice in the set,
                // because the result is a set of zones.
                if (validationSet.Contains(timeZone.StandardName))
                {
                    timeZones.Add(timeZone);
                }
            }

            return timeZones;
        }
    }
}
