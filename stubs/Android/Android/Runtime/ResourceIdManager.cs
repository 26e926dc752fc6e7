// Stands in for Android.Runtime.ResourceIdManager (Xamarin.Android, Mono.Android.dll): the app's
// Resource classes call UpdateIdValues from their static constructors so that the resource ids of
// referenced libraries are brought in line with the app's own before any id is read.
namespace Android.Runtime
{
    /// <summary>
    /// Brings library resource ids in line with the app's.
    /// </summary>
    public static class ResourceIdManager
    {
        /// <summary>
        /// Nothing to bring in line here: no library that the app references ships Android
        /// resources of its own, so every id is the app's and keeps the value it was given.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}
