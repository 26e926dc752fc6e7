// Stands in for Xamarin.CommunityToolkit.Extensions.NavigableElementExtensions: a toast over a
// page.
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigableElementExtensions
    {
        /// <summary>
        /// Shows the toast and completes when it has gone.
        /// </summary>
        public static Task DisplayToastAsync(this VisualElement visualElement, ToastOptions toastOptions)
        {
            if (visualElement == null)
                throw new ArgumentNullException(nameof(visualElement));
            if (toastOptions == null)
                throw new ArgumentNullException(nameof(toastOptions));
            return SnackBar.Show(toastOptions);
        }
    }
}
