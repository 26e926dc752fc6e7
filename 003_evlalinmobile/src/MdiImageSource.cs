/*
 * Font image source that always uses the MDIconFont family for its glyphs.
 */
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class MdiImageSource : FontImageSource
    {
        public MdiImageSource():base()
        {
            FontFamily = "MDIconFont";
        }
    }
}
