// Stands in for Android.Content.Context (Xamarin.Android, Mono.Android.dll): what an activity or a
// service is to the system: its package, the system services it can ask for, and starting
// services.
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// An app component's handle on the system.
    /// </summary>
    public abstract class Context
    {
        public const string NotificationService = "notification";
        public const string PowerService = "power";

        static readonly object s_lock = new object();
        static readonly Dictionary<string, object> s_systemServices = new Dictionary<string, object>();

        /// <summary>
        /// The system service of that name (one for the whole process), or null for a name the
        /// system doesn't have.
        /// </summary>
        public virtual object GetSystemService(string name)
        {
            lock (s_lock)
            {
                if (!s_systemServices.TryGetValue(name, out var service))
                {
                    switch (name)
                    {
                        case NotificationService:
                            service = new NotificationManager();
                            break;
                        case PowerService:
                            service = new PowerManager();
                            break;
                        default:
                            return null;
                    }
                    s_systemServices.Add(name, service);
                }
                return service;
            }
        }

        /// <summary>
        /// The app's package: the name of the assembly that this component comes from.
        /// </summary>
        public virtual string PackageName
        {
            get { return GetType().Assembly.GetName().Name; }
        }

        /// <summary>
        /// Asks the system to start the service that the intent names; the service is created (if
        /// it isn't running) and given the intent on the main thread, after the current message.
        /// </summary>
        public virtual void StartService(Intent service)
        {
            Service.Start(service);
        }
    }
}
