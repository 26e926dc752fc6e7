// Stands in for Android.Content.Intent (Xamarin.Android, Mono.Android.dll): a request to the system
// to start an app component, with an action, flags and extras.
using System;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ReorderToFront = 0x20000,
        SingleTop = 0x20000000,
    }

    /// <summary>
    /// Names the component to start and carries what it is given.
    /// </summary>
    public class Intent
    {
        readonly Bundle m_extras = new Bundle();

        /// <summary>
        /// An intent for the component of the given type in the app of packageContext.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type ?? throw new ArgumentNullException(nameof(type));
        }

        /// <summary>
        /// The type of the activity or service that the intent starts.
        /// </summary>
        internal Type Component { get; }

        public string Action { get; set; }

        public ActivityFlags Flags { get; set; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            m_extras.PutInt(name, value);
            return this;
        }

        /// <summary>
        /// The int extra of that name, or defaultValue when the intent has none.
        /// </summary>
        public int GetIntExtra(string name, int defaultValue)
        {
            return m_extras.GetInt(name, defaultValue);
        }
    }
}
