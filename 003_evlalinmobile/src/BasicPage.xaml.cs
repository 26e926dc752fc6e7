/*
 * A page that runs one-time setup the first time it appears and shows any failure as a message
 * titled with the page's title; Cancel pops the page off the navigation stack.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile {
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class BasicPage: ContentPage {
        public BasicPage() {
            InitializeComponent();
        }

        /// <summary>
        /// Counts appearances so Init runs only on the first, even if the page appears again.
        /// </summary>
        int m_appearingCount = 0;

        private async void OnAppearing( object sender, EventArgs e ) {
            try {
                m_appearingCount++;

                if( m_appearingCount == 1 ) {
                    await Init();
                }
            } catch( Exception ex ) {
                // The exception is caught here because nothing can await an async void handler to
                // catch it.
                await App.ShowMessage( ex, Title );
            }
        }

        async Task Init() {
            await Task.CompletedTask;

            using( InProgress ip = new InProgress( this ) ) {
            }
        }

        private async void OnCancel( object sender, EventArgs e ) {
            await Navigation.PopAsync();
        }

        private async void OnOK( object sender, EventArgs e ) {
            await Task.CompletedTask;
        }
    }
}
