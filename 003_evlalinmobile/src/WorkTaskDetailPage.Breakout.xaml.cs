/*
 * Builds the XAML-defined controls on construction and, on each appearance, has the view model
 * re-check its active process before notifying it.
 */
using evlalin.library.model;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkTaskDetailPage : ContentPage
    {
        public WorkTaskDetailPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Skipped when ViewModel or ActiveProcess is null; runs before PageAppearing.
            if (ViewModel != null && ViewModel.ActiveProcess != null) ViewModel.ActiveProcess.EvaluateCompletion();
            if (ViewModel != null) ViewModel.PageAppearing();
        }
    }
}
