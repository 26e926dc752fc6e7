// Stands in for Xamarin.Forms.Forms from Xamarin.Forms.Platform.Android: Init sets Xamarin.Forms up
// on the Android activity: its platform services (main-thread dispatch and timers on the main
// Looper, named font sizes, hashes, the app's storage), the system styles, the store of
// Application.Properties, the device idiom, and Xamarin.Forms' warnings in the log.
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    /// <summary>
    /// Sets Xamarin.Forms up for an Android activity.
    /// </summary>
    public static class Forms
    {
        /// <summary>
        /// True once Init has run.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Installs the Android platform services into Xamarin.Forms, for the activity that is
        /// starting; called on the main thread before the app's Application is made.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            // Xamarin.Forms' own warnings (a binding path not found, ...) go to the log.
            if (!IsInitialized)
                Log.Listeners.Add(new DelegateLogListener((category, message) => global::Android.Util.Log.Warn(category, message)));
            Device.SetIdiom(TargetIdiom.Phone);
            Device.PlatformServices = new AndroidPlatformServices(activity, Looper.MainLooper);
            // Animations keep the ticker they were first given; a later Init (a new main looper)
            // gives them one on the looper now running.
            Ticker.SetDefault(Device.PlatformServices.CreateTicker());
            DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
            IsInitialized = true;
        }
    }
}
