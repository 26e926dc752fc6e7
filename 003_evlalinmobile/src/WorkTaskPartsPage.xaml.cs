/*
 * Tabbed page whose tabs and layout are built from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class WorkTaskPartsPage : TabbedPage
  {
    /// <summary>
    /// Without this call, the page shows no tabs.
    /// </summary>
    public WorkTaskPartsPage() => this.InitializeComponent();
  }
}
