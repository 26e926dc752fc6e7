// Stands in for Xamarin.Essentials.Geolocation, GeolocationRequest, GeolocationAccuracy and
// Location: the device's position is the one the host (or a test) gave in Geolocation.Position.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        /// <summary>
        /// Where the device is. Null means it has no fix, and GetLocationAsync answers null, as
        /// Essentials does when no location can be had.
        /// </summary>
        public static Location Position { get; set; }

        /// <summary>
        /// Reads the current position, stamped with the time of the reading.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            var position = Position;
            if (position == null)
                return Task.FromResult<Location>(null);
            return Task.FromResult(new Location(position.Latitude, position.Longitude) { Timestamp = DateTimeOffset.UtcNow });
        }
    }

    public enum GeolocationAccuracy
    {
        Default = 0,
        Lowest = 1,
        Low = 2,
        Medium = 3,
        High = 4,
        Best = 5
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy)
        {
            DesiredAccuracy = accuracy;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Timestamp = DateTimeOffset.UtcNow;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public DateTimeOffset Timestamp { get; set; }
    }
}
