// Stands in for Android.App.ActivityAttribute (Xamarin.Android, Mono.Android.dll): declares an
// activity for the app's manifest: its label, icon, theme, the configuration changes it handles
// and whether the launcher starts it.
using System;
using Android.Content.PM;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public bool MainLauncher { get; set; }
    }
}
