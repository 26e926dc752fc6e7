// Stands in for Xamarin.Essentials.Map, Placemark and MapLaunchOptions: the geo: URI that Android
// would hand to the maps app is built from the placemark as Essentials builds it, recorded in
// Map.Opened and printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Map
    {
        public static List<string> Opened { get; } = new List<string>();

        public static Task OpenAsync(Placemark placemark, MapLaunchOptions options)
        {
            if (placemark == null)
                throw new ArgumentNullException(nameof(placemark));
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            var uri = "geo:0,0?q=" + placemark.GetEscapedAddress();
            if (!string.IsNullOrWhiteSpace(options.Name))
                uri += "(" + Uri.EscapeDataString(options.Name) + ")";
            lock (Opened)
            {
                Opened.Add(uri);
            }
            Console.WriteLine("[Map] open " + uri);
            return Task.CompletedTask;
        }
    }

    public class Placemark
    {
        public string CountryName { get; set; }

        public string AdminArea { get; set; }

        public string Locality { get; set; }

        public string Thoroughfare { get; set; }

        public string PostalCode { get; set; }

        /// <summary>
        /// The address as one escaped line: street, city, province, postal code, country, with
        /// empty parts left out.
        /// </summary>
        internal string GetEscapedAddress()
        {
            var parts = new[] { Thoroughfare, Locality, AdminArea, PostalCode, CountryName }.Where(p => !string.IsNullOrWhiteSpace(p));
            return Uri.EscapeDataString(string.Join(" ", parts));
        }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }
}
