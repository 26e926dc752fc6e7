// Stands in for Android.App.Instrumentation (Xamarin.Android, Mono.Android.dll): the system's side
// of an app, as a host or a test drives it: launching an activity, running code on the main thread
// and waiting for the main thread to fall idle.
using System;
using System.Threading;
using Android.Content;
using Android.OS;

namespace Android.App
{
    /// <summary>
    /// Drives the app's main thread from outside it.
    /// </summary>
    public class Instrumentation
    {
        /// <summary>
        /// Creates the activity that the intent names and runs its OnCreate, OnStart and OnResume on
        /// the main looper, as the system does when the activity is launched; returns once they
        /// have run. An exception that one of them throws is thrown here.
        /// </summary>
        public Activity StartActivitySync(Intent intent)
        {
            if (!typeof(Activity).IsAssignableFrom(intent.Component))
                throw new ArgumentException(intent.Component + " is not an activity.", nameof(intent));
            Activity activity = null;
            Looper.MainLooper.RunSync(() =>
            {
                activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Launch(intent, null);
            });
            return activity;
        }

        /// <summary>
        /// Runs the action on the main looper and waits for it; an exception it throws is thrown
        /// here.
        /// </summary>
        public void RunOnMainSync(Action runner)
        {
            Looper.MainLooper.RunSync(runner);
        }

        /// <summary>
        /// Waits until the main looper has nothing due to run.
        /// </summary>
        public void WaitForIdleSync()
        {
            Looper.MainLooper.WaitUntilIdle(Timeout.InfiniteTimeSpan);
        }
    }
}
