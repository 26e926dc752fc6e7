/*
 * Page shown when a newer release exists; Version carries that release number. Choosing No
 * replaces the main page with AppShell and continues into the app.
 */
using evlalin.mobile.report;
using System;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public partial class UpdatePage : ContentPage
    {
        public string Version { get; set; }
        public UpdatePage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void BtnYes_Clicked(object sender, EventArgs e)
        {

        }

        private void BtnNo_Clicked(object sender, EventArgs e)
        {
            App.Current.MainPage = new AppShell();
        }
    }
}
