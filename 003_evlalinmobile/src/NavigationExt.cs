/*
 * Extension methods on INavigation: PushDialogAsync pushes a DialogPage and waits on its
 * ResultTask, returning the outcome once the dialog closes.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public static class NavigationExt
    {
        public async static Task<bool> PushDialogAsync(this INavigation navigation, DialogPage dlgPage)
        {
            await navigation.PushAsync(dlgPage);
            return await dlgPage.ResultTask;
        }
        
        public static Page TopPage(this INavigation navigation)
        {
            var pages = navigation.NavigationStack;
            int count = pages.Count;
            // A stack holding only the root page yields null, as does an empty one.
            if (count > 1)
            {
                return pages[count - 1];
            }

            return null;
        }
    }
}
