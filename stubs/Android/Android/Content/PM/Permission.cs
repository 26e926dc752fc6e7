// Stands in for Android.Content.PM.Permission (Xamarin.Android, Mono.Android.dll): whether a
// runtime permission was granted, as passed to OnRequestPermissionsResult.
namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}
