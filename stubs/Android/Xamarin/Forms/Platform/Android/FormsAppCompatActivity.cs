// Stands in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that shows a
// Xamarin.Forms Application. It shows the application's MainPage (the page appears, the one it
// replaces disappears), passes the activity's lifecycle on to the application (start, sleep,
// resume), shows the dialogs its pages ask for (PageDialog) and offers the Back key to the page
// first; a tabbed page's tab selected appears. There is no screen: nothing is drawn.
using System;
using System.ComponentModel;
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// An activity that runs a Xamarin.Forms Application.
    /// </summary>
    public class FormsAppCompatActivity : Activity
    {
        Application m_application;
        Page m_shownPage;
        bool m_started;
        bool m_paused;

        /// <summary>
        /// The layout resource of the tab bar of tabbed pages.
        /// </summary>
        public int TabLayoutResource { get; set; }

        /// <summary>
        /// The layout resource of the toolbar of navigation pages.
        /// </summary>
        public int ToolbarResource { get; set; }

        /// <summary>
        /// Makes the application the current one and shows its MainPage, and every page it is
        /// given as MainPage later, and the dialogs that pages show. Forms.Init must have run.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("Call Forms.Init (Context, Bundle) before LoadApplication.");
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            if (m_application != null)
            {
                m_application.PropertyChanged -= OnApplicationPropertyChanged;
                m_application.PageAppearing -= OnPageAppearing;
            }
            m_application = application;
            Application.SetCurrentApplication(application);
            application.PropertyChanged += OnApplicationPropertyChanged;
            application.PageAppearing += OnPageAppearing;
            PageDialog.Subscribe();
            ShowMainPage();
        }

        void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
                ShowMainPage();
        }

        /// <summary>
        /// A page on screen has the platform: what it asked for before (a dialog) happens now.
        /// </summary>
        void OnPageAppearing(object sender, Page page)
        {
            page.IsPlatformEnabled = true;
            if (page is TabbedPage tabbed)
            {
                tabbed.PropertyChanging -= OnTabChanging;
                tabbed.PropertyChanging += OnTabChanging;
                tabbed.CurrentPageChanged -= OnTabChanged;
                tabbed.CurrentPageChanged += OnTabChanged;
            }
        }

        /// <summary>
        /// What the tabbed page's renderer does when a tab is selected: the page left disappears,
        /// the one selected appears.
        /// </summary>
        static void OnTabChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(TabbedPage.CurrentPage))
                ((TabbedPage)sender).CurrentPage?.SendDisappearing();
        }

        static void OnTabChanged(object sender, EventArgs e)
        {
            ((TabbedPage)sender).CurrentPage?.SendAppearing();
        }

        void ShowMainPage()
        {
            var page = m_application.MainPage;
            if (page == m_shownPage)
                return;
            m_shownPage?.SendDisappearing();
            if (m_shownPage is Shell oldShell)
                oldShell.PropertyChanged -= OnShellPropertyChanged;
            m_shownPage = page;
            if (page != null)
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            if (page is Shell shell)
            {
                shell.PropertyChanged += OnShellPropertyChanged;
                ShowShellContent(shell);
            }
        }

        /// <summary>
        /// The Shell tells that it navigates (and waits for the new page to appear) by changing its
        /// CurrentState.
        /// </summary>
        void OnShellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Shell.CurrentStateProperty.PropertyName)
                ShowShellContent((Shell)sender);
        }

        /// <summary>
        /// What the Shell's renderer does for the section shown: makes its content's page (from
        /// the content's template, the first time) and puts it on screen.
        /// </summary>
        static void ShowShellContent(Shell shell)
        {
            var content = shell.CurrentItem?.CurrentItem?.CurrentItem;
            if (content != null)
                ((IShellContentController)content).GetOrCreateContent().IsPlatformEnabled = true;
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (m_application != null && !m_started)
            {
                m_started = true;
                m_application.SendStart();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (m_paused)
            {
                m_paused = false;
                m_application?.SendResume();
            }
        }

        protected override void OnPause()
        {
            m_paused = true;
            m_application?.SendSleep();
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            if (m_application != null)
            {
                m_application.PropertyChanged -= OnApplicationPropertyChanged;
                m_application.PageAppearing -= OnPageAppearing;
            }
            base.OnDestroy();
        }

        /// <summary>
        /// The page handles Back first; when it doesn't, the activity finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            if (m_application?.MainPage != null && m_application.MainPage.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }
    }
}
