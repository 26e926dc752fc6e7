/*
 * Implements the memberless Xamarin.Forms IVisual interface with an empty public constructor only.
 */
namespace evlalin.mobile
{
    public class CustomVisual : Xamarin.Forms.IVisual
    {
        public CustomVisual()
        {
        }
    }
}
