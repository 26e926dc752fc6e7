/*
 * Loading view that replaces its processLayout with an error message when SetError receives a
 * failed operation's exception.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingView : ContentView
    {
        public LoadingView()
        {
            InitializeComponent();
        }

        public void SetError(Exception ex)
        {
            errorLabel.Text = ex.Message;

            // Shows the error and hides processLayout; no shown member switches them back.
            errorLayout.IsVisible = true;
            processLayout.IsVisible = false;
        }
    }
}
