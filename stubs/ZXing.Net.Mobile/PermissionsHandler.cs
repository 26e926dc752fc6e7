// Stands in for ZXing.Net.Mobile.Android.PermissionsHandler: takes Android's answers to the camera
// permission request. The Android Permission enum is not known here, so any enum is taken.
using System;
using System.Collections.Generic;

namespace ZXing.Net.Mobile.Android
{
    public static class PermissionsHandler
    {
        /// <summary>
        /// For each permission asked for, whether the user granted it (the last answer counts).
        /// </summary>
        public static Dictionary<string, bool> Results { get; } = new Dictionary<string, bool>();

        /// <summary>
        /// Each grant result is 0 (granted) or -1 (denied), in the order of the permissions.
        /// </summary>
        public static void OnRequestPermissionsResult<T>(int requestCode, string[] permissions, T[] grantResults) where T : struct, Enum
        {
            lock (Results)
            {
                for (var i = 0; i < permissions.Length && i < grantResults.Length; i++)
                    Results[permissions[i]] = Convert.ToInt32(grantResults[i]) == 0;
            }
        }
    }
}
