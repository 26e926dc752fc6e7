using Xamarin.Forms;

namespace evlalin.mobile
{
    public partial class WorkTasksPage : ContentPage
    {
        #region Attributes

        /// <summary>
        /// Static, so one flag is shared by every instance of this page; starts true.
        /// </summary>
        public static bool FreshStart { get; set; } = true;

        #endregion
    }
}
