/*
 * A started foreground service that reports the device position on a timer. OnCreate takes a
 * partial wake lock and builds a callback that reschedules itself. OnStartCommand reads the
 * interval from the intent. A start command registers the notification channel, goes to the
 * foreground and posts the first run, while a stop command leaves the foreground and stops the
 * service. Each run gets a position, inserts it through App.Access and writes the outcome into the
 * ongoing notification. m_isStarted is shared by these paths to block a second start and to end
 * rescheduling.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace evlalin.mobile.Droid
{
    [Service]
    public class LocationService : Service
    {
        /// <summary>
        /// Milliseconds between reports, overwritten by every command, including stop commands.
        /// </summary>
        int m_interval { get; set; }
        public static readonly string TAG = "LANSARAMobileLocation";
        public const string ACTION_START_SERVICE = "START_SERVICE";
        public const string ACTION_STOP_SERVICE = "STOP_SERVICE";
        /// <summary>
        /// One ID is shared by StartForeground, ShowLocationInNotification and the cancel in
        /// OnDestroy, so each report replaces the same notification instead of adding another.
        /// </summary>
        public const int SERVICE_RUNNING_NOTIFICATION_ID = 17000;
        public const string LANSARA_LOCATION_UPDATE_CHANNEL = "LANSARA Mobile";
        public const string ACTION_MAIN_ACTIVITY = "MAIN_ACTIVITY";

        PowerManager.WakeLock m_wakeLock;
        Handler m_handler;
        System.Action m_runnable;
        /// <summary>
        /// Set when a start command begins reporting; a second start command only logs while it is
        /// true.
        /// </summary>
        bool m_isStarted;

        public override void OnCreate()
        {
            base.OnCreate();
            Log.Info(TAG, "OnCreate: the service is initializing.");

            // This method executes on the main thread of the application.
            PowerManager _powerManager = (PowerManager)GetSystemService(Context.PowerService);
            // A partial wake lock keeps the CPU running with the screen off so the delayed
            // callbacks still fire; it is held from creation until OnDestroy.
            m_wakeLock = _powerManager.NewWakeLock(WakeLockFlags.Partial, PackageName);
            m_wakeLock.Acquire();

            // Created on the main thread, so every posted run executes on the main thread's
            // looper.
            m_handler = new Handler();

            // Each run reports once and then schedules itself again, so the period is m_interval
            // plus however long the report took, and the loop ends when the service stops: OnDestroy
            // removes a queued callback, and a run still reporting does not schedule itself again.
            m_runnable = async () =>
            {
                await ReportTechLocation();
                if (m_isStarted)
                    m_handler.PostDelayed(m_runnable, m_interval);
            };

            

        }
        /// <summary>
        /// Asks for a medium-accuracy fix; any exception from the request is turned into null,
        /// which ReportTechLocation reports as "Cannot get current Location".
        /// </summary>
        private async Task<Location> GetCurrentLocation()
        {
            try
            {
                GeolocationRequest req = new GeolocationRequest(GeolocationAccuracy.Medium);
                var location = await Geolocation.GetLocationAsync(req);
                return location;

            }
            catch
            {
                return null;
            }
        }
        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            // A null intent or a missing extra gives 60000 ms; for example, Interval 30000 gives a
            // report roughly every 30 seconds plus the time each report takes.
            m_interval = intent?.GetIntExtra("Interval", 60000) ?? 60000;

            // A null intent is treated as a start, so reporting resumes when the system restarts
            // this sticky service.
            if (intent == null || intent.Action.Equals(ACTION_START_SERVICE))
            {
                if (m_isStarted)
                {
                    Log.Info(TAG, "OnStartCommand: The service is already running.");
                }
                else
                {
                    Log.Info(TAG, "OnStartCommand: The service is starting.");
                    RegisterForegroundService();
                    // The first report comes after one second; later ones are scheduled by the
                    // callback itself at m_interval.
                    m_handler.PostDelayed(m_runnable, 1000);
                    m_isStarted = true;
                }
            }
            else if (intent.Action.Equals(ACTION_STOP_SERVICE))
            {
                Log.Info(TAG, "OnStartCommand: The service is stopping.");
                // Removing the notification and stopping the service leads to OnDestroy, which
                // drops any queued run; clearing the flag keeps a run already in progress from
                // posting again.
                StopForeground(true);
                StopSelf();
                m_isStarted = false;
            }

            // Sticky asks the system to recreate the service after it is killed, which calls
            // OnStartCommand with a null intent.
            return StartCommandResult.Sticky;
        }
        public override void OnDestroy()
        {
            Log.Info(TAG, "OnDestroy: The started service is shutting down.");
            // Stop the handler.
            m_handler.RemoveCallbacks(m_runnable);

            // Remove the notification from the status bar.
            var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            notificationManager.Cancel(SERVICE_RUNNING_NOTIFICATION_ID);

            m_isStarted = false;

            // The null check and reset make a second release impossible through this method.
            if (m_wakeLock != null)
            {
                m_wakeLock.Release();
                m_wakeLock = null;
            }

            base.OnDestroy();
        }
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        void RegisterForegroundService()
        {
            var notificationManager =
                (NotificationManager)GetSystemService(Context.NotificationService);
            // Creating a channel that already exists with this ID does not add a second one, so
            // repeated starts are harmless.
            var channel = new NotificationChannel(
                LANSARA_LOCATION_UPDATE_CHANNEL,
                "LANSARA Mobile Location Update",
                NotificationImportance.Low);
            channel.SetShowBadge(false);

            notificationManager.CreateNotificationChannel(channel);

            var notification = CreatenNotification("Your current location is being reported to dispatch");             

            // Enlist this instance of the service as a foreground service
            StartForeground(SERVICE_RUNNING_NOTIFICATION_ID, notification);
        }
        Notification CreatenNotification(string contentText)
        {
            // The notification is ongoing so it cannot be swiped away, tapping it opens the main
            // activity, and the big-text style shows longer error texts in full.
            var notification = new Notification.Builder(this, LANSARA_LOCATION_UPDATE_CHANNEL)
            .SetContentTitle("LANSARA Location Update")
            .SetStyle(new Notification.BigTextStyle().BigText(contentText))
            .SetSmallIcon(Resource.Drawable.ic_app)
            .SetContentIntent(BuildIntentToShowMainActivity())
            .SetOngoing(true)
            .Build();
            return (notification);
        }
        // Build a Notification Action for stopping the service.
        Notification.Action BuildStopServiceAction()
        {
            var stopServiceIntent = new Intent(this, this.GetType());
            stopServiceIntent.SetAction(ACTION_STOP_SERVICE);
            var stopServicePendingIntent = PendingIntent.GetService(this, 0, stopServiceIntent, 0);
            var builder = new Notification.Action.Builder(Android.Resource.Drawable.IcMediaPause,
                                                       "Stop Reporting Location",
                                                       stopServicePendingIntent);
            return builder.Build();
        }

        // Builds a PendingIntent that will display the main activity of the app. This is used when the 
        // user taps on the notification; it will take them to the main activity of the app.
        PendingIntent BuildIntentToShowMainActivity()
        {
            var notificationIntent = new Intent(this,typeof(MainActivity));
            notificationIntent.SetAction(ACTION_MAIN_ACTIVITY);
            notificationIntent.SetFlags(ActivityFlags.ReorderToFront | ActivityFlags.SingleTop);
            // ReorderToFront with SingleTop brings an existing MainActivity forward instead of
            // stacking a new one; UpdateCurrent reuses a matching PendingIntent and refreshes its
            // extras.
            var pendingIntent = PendingIntent.GetActivity(this, 0, notificationIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

            return pendingIntent;
        }
        async Task ReportTechLocation()
        {
            // With no signed-in user the run ends without reporting and leaves the notification as
            // it is; the callback still reschedules.
            if (App.UserID == 0)
            {
                return;
            }
            var location = await GetCurrentLocation();
            string timestamp;
            if (location != null)
            {
                try
                {
                    evlalin.eTechnicianPosition r = new evlalin.eTechnicianPosition();
                    r.UserID = App.UserID;
                    // The stored time is UTC, while the notification text uses local time.
                    r.Time = System.DateTime.UtcNow;
                    r.Longitude = location.Longitude;
                    r.Latitude = location.Latitude;
                    await App.Access.Insert(r);
                    timestamp = $"Updated At: {System.DateTime.Now.ToString("MM/dd/yy HH:mm:ss")}";
                }
                catch (System.Exception e)
                {
                    // A failed insert is shown in the notification as its message plus the local
                    // time and is not rethrown, so the loop keeps running.
                    timestamp = (e.Message + ":" + System.DateTime.Now.ToString("MM/dd/yy HH:mm:ss"));
                }
            }
            else 
            { 
                timestamp = $"Cannot get current Location. Updated at: {System.DateTime.Now.ToString("MM/dd/yy HH:mm:ss")}"; 
            }

            Log.Debug(TAG, timestamp);
            ShowLocationInNotification(timestamp);
        }
        void ShowLocationInNotification(string text)
        {
            var notification = CreatenNotification(text);
            var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            notificationManager.Notify(SERVICE_RUNNING_NOTIFICATION_ID, notification);
        }
    }
}
