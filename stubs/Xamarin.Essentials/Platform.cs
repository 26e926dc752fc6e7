// Stands in for Xamarin.Essentials.Platform (Android): the activity the app runs in and the
// answers to permission requests. The Android types (Activity, Bundle, Permission) are not known
// to this project, so the activity is typed dynamic (002 calls StartService on it) and the other
// arguments are taken as object.
using System;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// The activity given to Init.
        /// </summary>
        public static dynamic CurrentActivity { get; private set; }

        /// <summary>
        /// For each permission asked for, whether the user granted it (the last answer counts).
        /// </summary>
        public static Dictionary<string, bool> PermissionResults { get; } = new Dictionary<string, bool>();

        public static void Init(object activity, object bundle)
        {
            CurrentActivity = activity ?? throw new ArgumentNullException(nameof(activity));
        }

        /// <summary>
        /// Takes Android's answer to a permission request: each grant result is 0 (granted) or -1
        /// (denied), in the order of the permissions.
        /// </summary>
        public static void OnRequestPermissionsResult<T>(int requestCode, string[] permissions, T[] grantResults) where T : struct, Enum
        {
            lock (PermissionResults)
            {
                for (var i = 0; i < permissions.Length && i < grantResults.Length; i++)
                    PermissionResults[permissions[i]] = Convert.ToInt32(grantResults[i]) == 0;
            }
        }
    }
}
