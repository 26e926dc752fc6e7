/*
 * Supplies the task list's item templates: a card built around this page for each task, and a busy
 * placeholder built by a nested helper that keeps a reference back to the page.
 */
using Xamarin.Forms;

namespace evlalin.mobile
{
    public partial class WorkTasksPage : ContentPage
    {
        #region Attributes

        /// <summary>
        /// Static, so every page instance shares one value; it starts true.
        /// </summary>
        public static bool FreshStart { get; set; } = true;

        ContentPage c_workTasksPage;
        CollectionView c_tasks;

        #endregion

        /// <summary>
        /// The task card of WorkTasksPage.xaml.
        /// </summary>
        object LoadTaskTemplate()
        {
            return new WorkTaskCard(this);
        }

        /// <summary>
        /// The BUSY card of WorkTasksPage.cs.
        /// </summary>
        object LoadBusyTemplate()
        {
            // The initializer sets root before LoadDataTemplate runs.
            return new WorkTaskTemplate { root = this }.LoadDataTemplate();
        }

        private sealed partial class WorkTaskTemplate
        {
            internal WorkTasksPage root;
        }
    }
}
