/*
 * Android implementation of ILocationReporter, registered with the Xamarin.Forms DependencyService
 * by the assembly attribute. Both Start and Stop send an intent to LocationService from the
 * current activity; the service acts on the intent's action string.
 */
using Android.Content;
using Android.Util;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(evlalin.mobile.Droid.LocationReporter))]
namespace evlalin.mobile.Droid
{
    public class LocationReporter : ILocationReporter
    {
        /// <summary>
        /// Sent with every start command and used by the service as the delay in milliseconds
        /// between reports, so 60000 means about one report a minute.
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// Reports the location every Interval, as Start does.
        /// </summary>
        public void ReportLocation()
        {
            Start();
        }

        public void Start()
        {
            Intent startIntent = new Intent(Platform.CurrentActivity, typeof(LocationService));
            startIntent.SetAction("START_SERVICE");
            // The key must match the "Interval" extra read in LocationService.OnStartCommand.
            startIntent.PutExtra("Interval", Interval);
            Platform.CurrentActivity.StartService(startIntent);
            Log.Info("LocationReporter", "User requested that the service be started.");

        }

        public void Stop()
        {
            Intent startIntent = new Intent(Platform.CurrentActivity, typeof(LocationService));
            startIntent.SetAction("STOP_SERVICE");
            // Stopping also goes through StartService: the service receives STOP_SERVICE in
            // OnStartCommand and stops itself there.
            Platform.CurrentActivity.StartService(startIntent);
            Log.Info("LocationReporter", "User requested that the service be stopped.");
        }
    }
}
