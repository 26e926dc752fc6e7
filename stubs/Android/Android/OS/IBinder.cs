// Stands in for Android.OS.IBinder (Xamarin.Android, Mono.Android.dll): what a bound service hands
// its clients from Service.OnBind.
namespace Android.OS
{
    /// <summary>
    /// The interface a client of a bound service talks through.
    /// </summary>
    public interface IBinder
    {
    }
}
