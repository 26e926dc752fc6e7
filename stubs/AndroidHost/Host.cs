// Stands in for Android's launcher: it starts the app's MainActivity the way Android does when the
// user taps the app's icon, and tells which page the app shows.
using System.Linq;
using Android.App;
using Android.Content;
using evlalin.mobile;
using evlalin.mobile.Droid;
using Xamarin.Forms;

namespace AndroidHost
{
    /// <summary>
    /// The app's start as Android makes it, for the host program and for tests.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// The system's side of the app: runs code on the main thread and waits for it to idle.
        /// </summary>
        public static Instrumentation Instrumentation { get; } = new Instrumentation();

        /// <summary>
        /// Points the app at its servers, then creates MainActivity and runs its OnCreate, OnStart
        /// and OnResume on the main Looper; returns once they have run.
        /// </summary>
        public static MainActivity Launch(string apiUrl, string reportUrl, string updateUrl)
        {
            App.ApiServer = apiUrl;
            App.ReportServer = reportUrl;
            MobileUpdateManager.BaseUrl = updateUrl;
            return (MainActivity)Instrumentation.StartActivitySync(new Intent(null, typeof(MainActivity)));
        }

        /// <summary>
        /// The page on screen: the top modal page, else the main page, down through the Shell's
        /// current page and navigation or tabbed pages. Read it on the main thread.
        /// </summary>
        public static Page CurrentPage
        {
            get
            {
                var page = Application.Current?.MainPage;
                if (page == null)
                    return null;
                if (page.Navigation.ModalStack.Count > 0)
                    page = page.Navigation.ModalStack.Last();
                if (page is Shell shell)
                    page = shell.CurrentPage ?? shell;
                while (page is IPageContainer<Page> container && container.CurrentPage != null)
                    page = container.CurrentPage;
                return page;
            }
        }
    }
}
