// Stands in for SkiaSharp.Views.Forms.Extensions: conversions from Xamarin.Forms values to
// SkiaSharp values.
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public static class Extensions
    {
        /// <summary>
        /// The Forms colour (channels 0..1) as a SkiaSharp colour (channels 0..255).
        /// </summary>
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
        }
    }
}
