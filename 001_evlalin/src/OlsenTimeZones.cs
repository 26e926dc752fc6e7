/*
 * Converts between Olsen (IANA) and Windows time zone ids using an XML resource embedded in the
 * assembly, loaded on the first conversion call. Both maps compare keys case-insensitively. Each
 * mapZone element lists space-separated Olsen ids in its "type" attribute, all mapped to the
 * Windows id in "other". The reverse map keeps the last Olsen id seen for each Windows id, and
 * elements missing either attribute are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace evlalin
{
    public static class OlsenTimeZones
    {
        private static Dictionary<string, string> OlsenToWindows;
        private static Dictionary<string, string> WindowsToOlsen;
        private static bool Initialized;
        private static readonly object InitializeLock = new object();

        private const string MANIFEST_RESOURCE_LOCATION = "evlalin.Resources.windowsZones.xml";


        /// <summary>
        /// A lock ensures only one thread loads the data while others wait. Initialized
        /// is set only after loading succeeds, so a failed load is retried on the next call.
        /// </summary>
        private static void InitializeIfNeccessary()
        {
            lock (InitializeLock)
            {
                if (!Initialized)
                {
                    // The maps are recreated before each load attempt, so a retry after a failed
                    // load starts from empty maps.
                    OlsenToWindows = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    WindowsToOlsen = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    LoadTimeZones();
                    Initialized = true;
                }
            }
        }


        private static void LoadTimeZones()
        {
            XDocument doc;
            using (var stream = Assembly.GetAssembly(typeof(OlsenTimeZones)).GetManifestResourceStream(MANIFEST_RESOURCE_LOCATION))
            {
                if (stream == null)
                {
                    throw new InvalidOperationException(string.Format("Could not load manifest resource at `{0}'.", MANIFEST_RESOURCE_LOCATION));
                }

                using (var reader = new StreamReader(stream))
                {
                    doc = XDocument.Parse(reader.ReadToEnd());
                }
            }

            // The expected path is the root, then windowsZones, then mapTimezones, and a missing
            // element at either level throws instead of yielding empty maps.
            var mapTimeZones = doc.Root.Element("windowsZones")?.Element("mapTimezones");
            if (mapTimeZones == null)
            {
                throw new InvalidOperationException("Given XML resource has unanticipated structure.");
            }

            foreach (var zone in mapTimeZones.Elements("mapZone"))
            {
                LoadTimeZone(zone);
            }
        }


        private static void LoadTimeZone(XElement zoneElement)
        {
            var windowsTimeZone = zoneElement.Attribute("other")?.Value;
            var olsenTimeZonesString = zoneElement.Attribute("type")?.Value;
            if (windowsTimeZone == null || olsenTimeZonesString == null)
            {
                return;
            }

            // For a type of "X Y" with other "W", both X and Y map to W, and W maps back to Y
            // because later writes overwrite earlier ones.
            var olsenTimeZones = olsenTimeZonesString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var olsenTimeZone in olsenTimeZones)
            {
                OlsenToWindows[olsenTimeZone] = windowsTimeZone;
                WindowsToOlsen[windowsTimeZone] = olsenTimeZone;
            }
        }


        public static bool TryConvertOlsenTimeZoneToWindowsTimeZone(string olsenTimeZone, out string windowsTimeZone)
        {
            // A null id returns false without triggering the resource load.
            if (olsenTimeZone == null)
            {
                windowsTimeZone = null;
                return false;
            }

            InitializeIfNeccessary();
            return OlsenToWindows.TryGetValue(olsenTimeZone, out windowsTimeZone);
        }


        public static bool TryConvertWindowsTimeZoneToOlsenTimeZone(string windowsTimeZone, out string olsenTimeZone)
        {
            if (windowsTimeZone == null)
            {
                olsenTimeZone = null;
                return false;
            }

            InitializeIfNeccessary();
            return WindowsToOlsen.TryGetValue(windowsTimeZone, out olsenTimeZone);
        }
    }
}
