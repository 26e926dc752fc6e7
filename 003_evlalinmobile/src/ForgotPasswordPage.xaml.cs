/*
 * Page whose button click and tap gesture both return to the previous Shell page with animation;
 * its controls come from the compiled XAML built in the constructor.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordPage : ContentPage
    {
        public ForgotPasswordPage()
        {
            InitializeComponent();
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            // The relative route ".." pops one level off the Shell navigation stack, and true
            // animates the transition.
            await Shell.Current.GoToAsync("..", true);

        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("..", true);
        }
    }
}
