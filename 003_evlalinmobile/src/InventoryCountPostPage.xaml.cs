using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryCountPostPage : TabbedPage
    {
        /// <summary>
        /// The count that both tabs show; set before the page appears.
        /// </summary>
        public vInventoryCount CountEvent
        {
            get { return c_result.CountEvent; }
            set
            {
                c_result.CountEvent = value;
                c_uncounted.CountEvent = value;
            }
        }

        public InventoryCountPostPage()
        {
            // Applies the XAML tab-bar settings; PrimaryColor must exist as a resource.
            InitializeComponent();
        }
    }
}
