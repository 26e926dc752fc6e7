// Stands in for Xamarin.Forms.FormsMaterial from Xamarin.Forms.Material.Android: Init makes the
// Material visual available, so pages with Visual="Material" use it.
using System;
using System.Reflection;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    /// <summary>
    /// Sets up the Material visual.
    /// </summary>
    public static class FormsMaterial
    {
        /// <summary>
        /// Tells Xamarin.Forms that the Material visual is there; Forms.Init must have run.
        /// </summary>
        public static void Init(Context context, Bundle bundle)
        {
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("Call Forms.Init (Context, Bundle) before FormsMaterial.Init (Context, Bundle).");
            // VisualMarker.RegisterMaterial is internal to Xamarin.Forms.Core.
            typeof(VisualMarker).GetMethod("RegisterMaterial", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }
    }
}
