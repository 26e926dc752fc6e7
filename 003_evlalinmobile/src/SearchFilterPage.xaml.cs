/*
 * Lets the user edit a search filter held in one static model that outlives any single page, binds
 * the page to it on first appearance, and hides account, customer and panel controls for
 * third-party users. Tech and team pickers open dialogs and write the choice straight into the
 * model. OK validates the model, closes the page, then raises SeachConfrim with it.
 */
using System;
using SD = System.Diagnostics;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace evlalin.mobile
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class SearchFilterPage : ContentPage
    {
        #region Attributes

        /// <summary>
        /// Static, so filter choices carry over to the next SearchFilterPage; Init creates it when
        /// still null.
        /// </summary>
        static public SearchFilterModel SearchData { get; set; }

        public event EventHandler<SearchFilterModel> SeachConfrim;
        #endregion
        
        #region Construction

        public SearchFilterPage()
        {
            InitializeComponent();
        }
        private int m_appearingCount;

        /// <summary>
        /// Runs on every appearance, including the return from a picker dialog, but only the first
        /// call runs Init.
        /// </summary>
        private async void OnAppearing( object sender, EventArgs e )
        {
            try
            {
                ++m_appearingCount;

                if ( m_appearingCount == 1 )
                {
                    Init();
                }
            }
            catch ( Exception ex )
            {
                // Reports the failure to the user instead of letting it escape the async void
                // handler.
                await App.ShowMessage( ex, Title );
            }
        }
        #endregion

        #region Methodes

        private void Init()
        {
            if ( App.IsThirdParty )
            {
                c_accountNumber.IsVisible = false;
                c_customer.IsVisible = false;
                c_ncrPanel.IsVisible = false;
            }

            if ( SearchData == null )
            {
                SearchData = new SearchFilterModel();
            }

            // Edits land in the shared model at once, so Cancel does not undo them.
            this.BindingContext = SearchData;
        }

        private async void OnCancel( object sender, EventArgs e )
        {
            await Navigation.PopAsync( false );
        }
        private async void OnOK( object sender, EventArgs e )
        {
            // Third-party users must choose a technician or a team, or both.
            if ( App.IsThirdParty && ( SearchData.Tech == null && SearchData.Team == null ) )
            {
                await App.ShowMessage( "Please technician/team", "LANSARA Mobile" );
                return;
            }

            if ( SearchData.CompletedSelected && !SearchData.UseDateRange )
            {
                await App.ShowMessage( "Please set the date range when completed WOs are included", "LANSARA Mobile" );
                return;
            }

            
            // The page is popped before the event fires, so handlers run with this page already
            // closed.
            await Navigation.PopAsync( false );

            // Raise event
            SeachConfrim?.Invoke( this, SearchData );
        }

        private async void OnTech( object sender, EventArgs e )
        {
            var dlg = new SelectTechPage();
            dlg.MyTeamOnly = App.IsThirdParty;

            // Tech stays unchanged unless the dialog returns true.
            if ( await Navigation.PushDialogAsync( dlg ) )
            {
                SearchData.Tech = dlg.SelectedTech;
            }
        }

        private void OnRemoveTech( object sender, EventArgs e )
        {
            SearchData.Tech = null;
        }

        private async void OnTeam( object sender, EventArgs e )
        {
            var dlg = new SelectTeamPage();
            dlg.MyTeamOnly = App.IsThirdParty;

            if ( await Navigation.PushDialogAsync( dlg ) )
            {
                SearchData.Team = dlg.SelectedTeam;
            }
        }

        private void OnRemoveTeam( object sender, EventArgs e )
        {
            SearchData.Team = null;
        }



        #endregion

    }
}
