// Stands in for Android.App.ServiceAttribute (Xamarin.Android, Mono.Android.dll): declares a
// service for the app's manifest.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
    }
}
