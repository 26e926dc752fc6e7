using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    /// <summary>
    /// The close dialog that a work order tagged CloseDialogType = RalsarexCloseLineDialog asks for.
    /// The app closes such a line in the Ralsarex part of WorkTaskClosePage and names this page only
    /// to compare the tag's value with.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RalsarexCloseLineDialog : ContentPage
    {
        public RalsarexCloseLineDialog()
        {
            InitializeComponent();
        }
    }
}
