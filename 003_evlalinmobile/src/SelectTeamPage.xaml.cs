/*
 * A dialog that lists teams by TeamName and returns the one picked. The list loads only on the
 * first appearance. OK stores the selection in SelectedTeam and ends the dialog with true, while
 * Cancel ends it with false and leaves SelectedTeam unset.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectTeamPage : DialogPage
    {
        /// <summary>
        /// Lists only the teams that the current user belongs to.
        /// </summary>
        public bool MyTeamOnly { get; set; }
        public eTeam SelectedTeam { get; set; }

        int m_appearingCount = 0;

        public SelectTeamPage()
        {
            InitializeComponent();
        }

        private async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                m_appearingCount++;

                // Later appearances skip the reload, so the loaded list and the user's selection
                // stay in place.
                if (m_appearingCount == 1)
                {
                    using (new InProgress(this))
                    {
                        await ShowTeams();
                    }
                }
            }
            catch (Exception x)
            {
                await App.ShowMessage(x, Title);
            }
        }

        private async Task ShowTeams()
        {
            string filter = "";

            if (MyTeamOnly == true)
            {
                // {0} takes App.UserID, the extra argument passed to Read. With the empty filter
                // that argument is still passed, but the filter has no placeholder for it.
                filter = "TeamID in (select TeamID from eTeamMember where UserID = {0})";
            }

            c_teams.ItemsSource = await App.Access.Read<eTeam>("*", filter, "TeamName", App.UserID);
        }

        private async void OnCancel(object sender, EventArgs e)
        {
            await EndDialog(false);
        }

        private async void OnOK(object sender, EventArgs e)
        {
            if (c_teams.SelectedItem == null)
            {
                await App.ShowMessage("Select team first", Title);
            }
            else
            {
                SelectedTeam = c_teams.SelectedItem as eTeam;
                await EndDialog(true);
            }
        }
    }
}
