/*
 * Two XAML markup extensions that turn a short attribute value into an ImageSource. One loads an
 * image embedded in this assembly; the other draws a glyph from the MDIconFont font.
 */
using System;
using System.Reflection;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [ContentProperty(nameof(ImageName))]
    public class EmbdedImageExtension : IMarkupExtension<ImageSource>
    {
        public string ImageName { get; set; } = "";

        /// <summary>
        /// An empty name yields null. Otherwise the name is appended to the resource prefix, so
        /// "logo.png" becomes "evlalin.mobile.Images.logo.png", which is looked up in the assembly
        /// that defines this class.
        /// </summary>
        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            if (this.ImageName == "")
                return null;
            else
            {
                // Build the embedded resource id
                var resourceID = "evlalin.mobile.Images." + ImageName;

                // Load images from mobile assembly
                Assembly assembly = Assembly.GetAssembly(typeof(EmbdedImageExtension));
                return ImageSource.FromResource(resourceID, assembly);
            }
        }

        /// <summary>
        /// The non-generic entry point forwards to the generic one, so both paths give the same
        /// result.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return (this as IMarkupExtension<ImageSource>).ProvideValue(serviceProvider);
        }
    }
    [ContentProperty(nameof(Glyph))]
    public class MdIconExtension : IMarkupExtension<ImageSource>
    {
        public string Glyph { get; set; } = "";
        public Color Color { get; set; } = Color.FromRgb(0, 0, 0);
        public double Size { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            var imageSource = new FontImageSource();
            imageSource.FontFamily = "MDIconFont";
            imageSource.Glyph = Glyph;
            imageSource.Color = Color;
            // A Size of 0, the default, leaves the FontImageSource's own size unchanged.
            if(Size != 0)
            {
                imageSource.Size = Size;
            }
            return imageSource;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return (this as IMarkupExtension<ImageSource>).ProvideValue(serviceProvider);
        }
    }
}
