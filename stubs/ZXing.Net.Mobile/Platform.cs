// Stands in for ZXing.Net.Mobile.Forms.Android.Platform. The real Init only makes sure the camera
// view's Android renderer is linked in; the page here draws no camera, so there is nothing to
// register.
namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init()
        {
        }
    }
}
