using Xamarin.CommunityToolkit.Helpers;
using Android.Runtime;

namespace Xamarin.CommunityToolkit.Initializer
{
    #region internal XCTInitCaller class
    /// <summary>
    /// Call Xamarin CommunityToolkit Init()
    /// This is use to add Xamarin CommunityToolkit to run on application startup.
    /// </summary>
    internal sealed class XCTInitCaller
    {
        /// <summary>
        /// CallInit only forwards to XCT.Init; it holds no state, so calling it more than once just
        /// repeats that call.
        /// </summary>
        public void CallInit()
        {
            XCT.Init();
        }
    }
    #endregion
}
