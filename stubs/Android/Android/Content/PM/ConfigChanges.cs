// Stands in for Android.Content.PM.ConfigChanges (Xamarin.Android, Mono.Android.dll): the
// configuration changes that an activity says it handles itself rather than being recreated.
using System;

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }
}
