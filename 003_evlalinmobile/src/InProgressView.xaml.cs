/*
 * Code-behind for a XAML content view; the constructor loads its compiled markup through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InProgressView : ContentView
    {
        public InProgressView()
        {
            InitializeComponent();
        }
    }
}
