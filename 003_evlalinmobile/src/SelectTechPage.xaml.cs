/*
 * A dialog that lists active technicians by UserName and returns the picked eUser. The list loads
 * only on the first appearance. OK stores the selection in SelectedTech and ends the dialog with
 * true, while Cancel ends it with false.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectTechPage : DialogPage
    {
        /// <summary>
        /// Lists only the members of the teams that the current user belongs to.
        /// </summary>
        public bool MyTeamOnly { get; set; }
        public eUser SelectedTech { get; set; }

        int m_appearingCount = 0;

        public SelectTechPage()
        {
            InitializeComponent();
        }

        private async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                m_appearingCount++;

                // Later appearances do not reload, which keeps the list and the selection.
                if (m_appearingCount == 1)
                {
                    using (new InProgress(this))
                    {
                        await ShowTechs();
                    }
                }
            }
            catch (Exception x)
            {
                await App.ShowMessage(x, Title);
            }
        }

        private async Task ShowTechs()
        {
            // Active technicians only.
            string filter = "UserID in (select UserID from eTechnician where Status = {0})";

            if (MyTeamOnly == true)
            {
                // The team condition is appended with AddFilter. It keeps users who share any team
                // with the current user, whose ID fills {1}.
                filter = filter.AddFilter("UserID in (select UserID from eTeamMember where TeamID in (select TeamID from eTeamMember where UserID = {1}))");
            }

            // The extra arguments fill the placeholders in order: {0} gets the Active status name
            // and {1} the current user's ID.
            c_techs.ItemsSource = await App.Access.Read<eUser>("*", filter, "UserName", TechnicianStatus.Active.ToString(), App.UserID);
        }

        private async void OnCancel(object sender, EventArgs e)
        {
            await EndDialog(false);
        }

        private async void OnOK(object sender, EventArgs e)
        {
            if (c_techs.SelectedItem == null)
            {
                await App.ShowMessage("Select technician first", Title);
            }
            else
            {
                SelectedTech = c_techs.SelectedItem as eUser;
                await EndDialog(true);
            }
        }
    }
}
