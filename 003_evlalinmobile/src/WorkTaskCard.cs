/*
 * A card view for one work task that keeps the page it was built for and forwards each of its
 * eight event handlers to the handler of the same name on that page. Sender and event args pass
 * through unchanged, so the page handles every card's events.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    /// <summary>
    /// The card of one work task on <see cref="WorkTasksPage"/> (WorkTasksPage.xaml); its taps and
    /// buttons go to the page's handlers.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkTaskCard : ContentView
    {
        /// <summary>
        /// Set once in the constructor and read by every handler. A card built with a null page
        /// throws on its first event.
        /// </summary>
        readonly WorkTasksPage m_page;

        public WorkTaskCard(WorkTasksPage page)
        {
            m_page = page;
            // The page is stored before InitializeComponent, so it is already set for any handler
            // attached while the content is built.
            InitializeComponent();
        }

        void OnItemTapped(object sender, EventArgs e) => m_page.OnItemTapped(sender, e);
        void OnUserTappged(object sender, EventArgs e) => m_page.OnUserTappged(sender, e);
        void OnProcess(object sender, EventArgs e) => m_page.OnProcess(sender, e);
        void OnETA(object sender, EventArgs e) => m_page.OnETA(sender, e);
        void OnParts(object sender, EventArgs e) => m_page.OnParts(sender, e);
        void OnMap(object sender, EventArgs e) => m_page.OnMap(sender, e);
        void OnPhone(object sender, EventArgs e) => m_page.OnPhone(sender, e);
        void OnRemark(object sender, EventArgs e) => m_page.OnRemark(sender, e);
    }
}
