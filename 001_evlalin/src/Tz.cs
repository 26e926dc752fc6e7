/*
 * Loads time zones from database rows, each a serialized TimeZoneInfo plus its alias rows, and
 * keeps them in a process-wide singleton with a lookup keyed by every name, ID and alias of each
 * zone. One of the Initialize methods must run before Instance is read; until then Instance throws
 * InvalidOperationException. The sync and async paths both hand their rows to LoadImpl. LoadImpl
 * first builds the zone list, logging and skipping rows that fail. It then indexes each zone under
 * its upper-cased names. GetInfo and the indexer upper-case the query the same way and return null
 * for unknown names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// Determines time zone configuration data based on database settings.
    /// </summary>
    public class Tz
    {
        #region Define nested classes

        // Represents a time zone from the database.
        private class TimeZone
        {
            /// <summary>
            /// Alias strings taken from this zone's alias rows at construction.
            /// </summary>
            private string[] _Aliases;

            public TimeZoneInfo Info { get; private set; }
            public TimeZone(eTimeZone timeZone, IEnumerable<eTimeZoneAlias> aliases)
            {
                if (timeZone == null)
                {
                    throw new ArgumentNullException("timeZone");
                }
                if (aliases == null)
                {
                    throw new ArgumentNullException("aliases");
                }

                // FromSerializedString throws on a malformed string; LoadImpl catches that
                // exception and leaves the row out of the list.
                Info = TimeZoneInfo.FromSerializedString(timeZone.SerializedString);
                _Aliases = aliases.Select(alias => alias.Alias).ToArray();
            }
            /// <summary>
            /// Returns a copy, so callers cannot change the stored aliases.
            /// </summary>
            public string[] Aliases { get { return _Aliases.ToArray(); } }

            /// <summary>
            /// Every key this zone is indexed under: daylight, display and standard names, the Id,
            /// and the aliases. Distinct with OrdinalIgnoreCase drops names that differ only in
            /// case, so an Id equal to the standard name yields one entry.
            /// </summary>
            public IEnumerable<string> AllNames
            {
                get
                {
                    return new string[]
                        {
                            Info.DaylightName,
                            Info.DisplayName,
                            Info.StandardName,
                            Info.Id,
                        }.Union(
                            Aliases).Distinct(StringComparer.OrdinalIgnoreCase
                        );
                }
            }

            public override string ToString()
            {
                return Info.Id;
            }
        }

        #endregion

        #region INSTANCE CREATION & INITIALIZATION

        /// <summary>
        /// Assigned only by Initialize or InitializeAsync.
        /// </summary>
        private static Tz _Instance = null;

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static Tz Instance
        {
            get
            {
                if (_Instance == null)
                {
                    throw new InvalidOperationException("Class `" + typeof(Tz).FullName + "' not initialized. Cannot access `" + typeof(Tz).FullName + ".Instance'.");
                }

                return _Instance;
            }
            private set
            {
                _Instance = value;
            }
        }

        /// <summary>
        /// Returns <c>true</c> if the <see cref="Instance" /> property has been set.
        /// </summary>
        public static bool Initialized
        {
            get { return _Instance != null; }
        }

        /// <summary>
        /// Instantiate and configure the singleton instance.
        /// </summary>
        public static async Task InitializeAsync(Access access, Action<string> logCallback = null)
        {
            if (access == null)
            {
                throw new ArgumentNullException("access");
            }

            // The instance is fully loaded before being assigned. If loading throws, any earlier
            // Instance stays in place; a successful call replaces it.
            var result = new Tz();
            await result.LoadAsync(access, logCallback);

            Instance = result;
        }

        /// <summary>
        /// Instantiate and configure the singleton instance.
        /// </summary>
        public static void Initialize(System.Data.Common.DbConnection connection, Action<string> logCallback = null)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            var result = new Tz();
            result.Load(connection, logCallback);

            Instance = result;
        }

        /// <summary>
        /// Instantiates and configures the singleton instance if <see cref="Initialized" /> is false.
        /// </summary>
        public static async Task InitializeIfNecessaryAsync(Access access, Action<string> logCallback = null)
        {
            // Does nothing when an instance already exists, so it never reloads changed database
            // data.
            if (!Initialized)
            {
                await InitializeAsync(access, logCallback);
            }
        }

        /// <summary>
        /// Instantiates and configures the singleton instance if <see cref="Initialized" /> is false.
        /// </summary>
        public static void InitializeIfNecessary(System.Data.Common.DbConnection connection, Action<string> logCallback = null)
        {
            if (!Initialized)
            {
                Initialize(connection, logCallback);
            }
        }

        /// <summary>
        /// Zones that loaded without error, in row order; GetAll returns them in this order.
        /// </summary>
        private List<TimeZone> TimeZones = new List<TimeZone>();
        /// <summary>
        /// Keys are upper-cased names, so lookups are effectively case-insensitive.
        /// </summary>
        private Dictionary<string, TimeZone> TimeZonesDictionary = new Dictionary<string, TimeZone>();

        #endregion

        #region CONSTRUCTORS

        private Tz() { }

        #endregion

        #region LOADING LOGIC

        private async Task LoadAsync(Access access, Action<string> logCallback)
        {
            if (access == null)
            {
                throw new ArgumentNullException("access");
            }

            // Fetches time zone and alias rows in one grouped query, then separates them by entity
            // type.
            var list = await access.QueryGroup(Query.NewMulti<eTimeZone, eTimeZoneAlias>(""));
            LoadImpl(list.Get<eTimeZone>(), list.Get<eTimeZoneAlias>(), logCallback);
        }

        private void Load(System.Data.Common.DbConnection connection, Action<string> logCallback)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            // Reads the time zone and alias rows as two separate reads over the same connection.
            LoadImpl(
                connection.Read<eTimeZone>("*", ""),
                connection.Read<eTimeZoneAlias>("*", ""),
                logCallback
            );
        }

        private void LoadImpl(DbList<eTimeZone> timeZones, DbList<eTimeZoneAlias> timeZoneAliases, Action<string> logCallback)
        {
            if (timeZones == null)
            {
                throw new ArgumentNullException("timeZones");
            }
            if (timeZoneAliases == null)
            {
                throw new ArgumentNullException("timeZoneAliases");
            }

            foreach (var timeZoneEntity in timeZones)
            {
                try
                {
                    // Aliases are matched by TimeZoneID. A zone with no alias rows gets an empty
                    // alias array.
                    TimeZones.Add(
                        new TimeZone(
                            timeZoneEntity,
                            timeZoneAliases.Where(alias => alias.TimeZoneID == timeZoneEntity.TimeZoneID)
                        )
                    );
                }
                catch (Exception ex)
                {
                    // Without a callback, failed rows are dropped silently.
                    if (logCallback != null)
                    {
                        logCallback(
                            "WARNING: Exception when reading time zone `" + timeZoneEntity.TimeZoneID + "' from database:\r\n" +
                            ex.GetFullText()
                        );
                    }
                }
            }

            // Indexing runs only after every zone is loaded, so name clashes between any pair of
            // zones are reported.
            foreach (var timeZone in TimeZones)
            {
                foreach (var standardName in timeZone.AllNames)
                {
                    // GetInfo must upper-case its argument in the same way, or lookups will miss.
                    var key = standardName.ToUpperInvariant(); // Ordinal comparison :.(
                    // The later zone in list order overwrites the earlier one. For example, if
                    // zones A and B both carry the alias "PST", B answers lookups for "pst".
                    if (TimeZonesDictionary.ContainsKey(key) && logCallback != null)
                    {
                        logCallback(string.Format("WARNING: Time zone name conflict between `{0}' and `{1}'.",
                            TimeZonesDictionary[key],
                            timeZone)
                            );
                    }
                    TimeZonesDictionary[key] = timeZone;
                }
            }
        }

        #endregion

        #region LOOKUP LOGIC

        /// <summary>
        /// Gets the time zone for the specified name or ID. If no such time zone exists, returns <c>null</c>.
        /// </summary>
        public TimeZoneInfo GetInfo(string name)
        {
            TimeZone result;
            // A null name is replaced with an empty string, so ToUpperInvariant is never called on
            // null.
            if (TimeZonesDictionary.TryGetValue((name ?? "").ToUpperInvariant(), out result)) // Nonstandard comparison :.(
            {
                return result.Info;
            }

            return null;
        }

        /// <summary>
        /// Gets the time zone for the specified name or ID. If no such time zone exists, returns <c>null</c>.
        /// </summary>
        public TimeZoneInfo this[string name] { get { return GetInfo(name); } }

        /// <summary>
        /// Gets all recognized time zones.
        /// </summary>
        public IEnumerable<TimeZoneInfo> GetAll()
        {
            // A lazy projection over the live list, so it is evaluated only when enumerated.
            return TimeZones.Select(tz => tz.Info);
        }
        #endregion
    }
}
