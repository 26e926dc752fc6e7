/*
 * Subclasses NavigationPage without adding members, so it behaves like the base page.
 */
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage()
        {
        }
    }
}
