using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryCountPostPage : TabbedPage
    {
        public InventoryCountPostPage()
        {
            // Applies the XAML tab-bar settings; PrimaryColor must exist as a resource.
            InitializeComponent();
        }
    }
}
