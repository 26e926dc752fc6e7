// Stands in for Xamarin.CommunityToolkit.Helpers.XCT. The real Init only keeps the toolkit's
// assembly from being trimmed away on the device; nothing is trimmed here, so it has no work.
namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init()
        {
        }
    }
}
