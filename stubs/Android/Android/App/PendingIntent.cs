// Stands in for Android.App.PendingIntent (Xamarin.Android, Mono.Android.dll): an intent that the
// system sends later on the app's behalf, as when a notification is tapped.
using System;
using Android.Content;

namespace Android.App
{
    [Flags]
    public enum PendingIntentFlags
    {
        Immutable = 0x04000000,
        UpdateCurrent = 0x08000000,
    }

    /// <summary>
    /// An intent kept for sending later, to start an activity or a service.
    /// </summary>
    public sealed class PendingIntent
    {
        PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            Intent = intent;
            RequestCode = requestCode;
            Flags = flags;
        }

        public Intent Intent { get; }

        public int RequestCode { get; }

        public PendingIntentFlags Flags { get; }

        /// <summary>
        /// A pending intent that starts the activity the intent names.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(context, requestCode, intent, flags);
        }

        /// <summary>
        /// A pending intent that starts the service the intent names.
        /// </summary>
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(context, requestCode, intent, flags);
        }
    }
}
