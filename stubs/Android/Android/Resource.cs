// Stands in for Android.Resource (Xamarin.Android, Mono.Android.dll): the ids of the resources
// that the Android framework itself ships.
namespace Android
{
    public sealed class Resource
    {
        Resource()
        {
        }

        public sealed class Drawable
        {
            // android.R.drawable.ic_media_pause
            public const int IcMediaPause = 0x01080023;

            Drawable()
            {
            }
        }
    }
}
