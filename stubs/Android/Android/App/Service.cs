// Stands in for Android.App.Service (Xamarin.Android, Mono.Android.dll): an app component that runs
// without a screen. The system creates it on the first start request, hands it every start intent
// on the main thread, and destroys it when it stops itself; a foreground service shows an ongoing
// notification.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public enum StartCommandResult
    {
        StickyCompatibility = 0,
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }

    /// <summary>
    /// A component that runs without a screen.
    /// </summary>
    public abstract class Service : Context
    {
        static readonly Dictionary<Type, Service> s_running = new Dictionary<Type, Service>();

        Looper m_looper;
        int m_lastStartId;
        int m_foregroundId;

        public virtual void OnCreate()
        {
        }

        [return: GeneratedEnum]
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public virtual void OnDestroy()
        {
        }

        public abstract IBinder OnBind(Intent intent);

        /// <summary>
        /// Makes this a foreground service, showing the notification until StopForeground.
        /// </summary>
        public void StartForeground(int id, Notification notification)
        {
            m_foregroundId = id;
            ((NotificationManager)GetSystemService(NotificationService)).Notify(id, notification);
        }

        /// <summary>
        /// Leaves the foreground; with removeNotification its notification goes too.
        /// </summary>
        public void StopForeground(bool removeNotification)
        {
            if (m_foregroundId != 0 && removeNotification)
                ((NotificationManager)GetSystemService(NotificationService)).Cancel(m_foregroundId);
            m_foregroundId = 0;
        }

        /// <summary>
        /// Stops the service: after the current message it is destroyed, and the next start request
        /// creates a new one.
        /// </summary>
        public void StopSelf()
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                lock (s_running)
                {
                    if (!s_running.TryGetValue(GetType(), out var running) || running != this)
                        return;
                    s_running.Remove(GetType());
                }
                OnDestroy();
            });
        }

        /// <summary>
        /// The system's side of Context.StartService: on the main looper, creates the service the
        /// intent names unless it runs already, then passes it the intent with the next start id.
        /// </summary>
        internal static void Start(Intent intent)
        {
            if (!typeof(Service).IsAssignableFrom(intent.Component))
                throw new ArgumentException(intent.Component + " is not a service.", nameof(intent));
            new Handler(Looper.MainLooper).Post(() =>
            {
                Service service;
                bool created = false;
                lock (s_running)
                {
                    // A service left from an earlier main looper went with that run of the app.
                    if (!s_running.TryGetValue(intent.Component, out service) || service.m_looper != Looper.MyLooper())
                    {
                        service = (Service)Activator.CreateInstance(intent.Component);
                        service.m_looper = Looper.MyLooper();
                        s_running[intent.Component] = service;
                        created = true;
                    }
                }
                if (created)
                    service.OnCreate();
                service.OnStartCommand(intent, 0, ++service.m_lastStartId);
            });
        }
    }
}
