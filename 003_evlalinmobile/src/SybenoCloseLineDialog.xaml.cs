using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    /// <summary>
    /// The close dialog that a work order tagged CloseDialogType = SybenoCloseLineDialog asks for.
    /// The app closes such a line in the Sybeno part of WorkTaskClosePage and names this page only
    /// to compare the tag's value with.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SybenoCloseLineDialog : ContentPage
    {
        public SybenoCloseLineDialog()
        {
            InitializeComponent();
        }
    }
}
