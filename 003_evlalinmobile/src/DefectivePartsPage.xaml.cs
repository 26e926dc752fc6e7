/*
 * Lists queued defective parts not yet attached to a return (DefectiveReturnID = 0), either the
 * current user's own or those of every user who shares one of the user's teams. The first
 * appearance loads the user's own list. The add and ship actions push child pages whose
 * confirmation events reload the user's own list. Delete reads the selected records, writes them
 * back and reloads. Selecting items shows the c_function panel, and each reload hides it again.
 * Failures in the event handlers are shown through App.ShowMessage under the page title.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Data;

namespace evlalin.mobile
{
	public partial class DefectivePartsPage : ContentPage
	{
        /// <summary>
        /// Counts how often the page has appeared, so data is loaded only on the first appearance;
        /// returning from a pushed child page does not reload, which is why those pages raise
        /// events instead.
        /// </summary>
        int m_appearingCount;

        /// <summary>
        /// Collection currently bound to c_list; replaced wholesale by each reload rather than
        /// edited in place.
        /// </summary>
        ObservableCollection<vDefective> m_defectiveParts;
        
        public DefectivePartsPage()
		{
			InitializeComponent ();
		}

        async void OnAppearing(object sender, EventArgs e)
        {
            ++m_appearingCount;
            try
            {
                if (m_appearingCount == 1)
                {
                    await Init();
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        /// <summary>
        /// Wraps the first load in InProgress for the page, which is disposed even if the read
        /// throws.
        /// </summary>
        async Task Init()
        {
            using(new InProgress(this))
            {
                await ShowMyParts();
            }
        }

        /// <summary>
        /// Reads the current user's queued, unreturned parts ordered by EnterTime, passing the
        /// status name and App.UserID as the {0} and {1} placeholders.
        /// </summary>
        async Task ShowMyParts()
        {
            var defects = await App.Access.Read<vDefective>("*",
                "DefectiveReturnID = 0 and Status = {0} and UserID = {1}", "EnterTime",
                    DefectiveStatus.Queued.ToString(), App.UserID);

            m_defectiveParts = defects;

            c_list.ItemsSource = m_defectiveParts;

            // A new ItemsSource drops the old selection, so the selection-driven panel is hidden
            // to match.
            c_function.IsVisible = false;
        }

        /// <summary>
        /// Finds every team the user belongs to, then lists queued, unreturned parts entered by any
        /// member of those teams, including the user.
        /// </summary>
        async Task ShowTeamParts()
        {
            var members = await App.Access.Read<eTeamMember>("*",
                "UserID = {0}", "", App.UserID);

            var teamIDs = members.Select(t => t.TeamID).ToList();

            // With no team IDs the ID filter would match nothing useful, so the user gets an error
            // message instead of an empty list.
            if(teamIDs.Count == 0)
                throw new AppException("Cannot find your teams");

            string filter = "DefectiveReturnID = 0 and Status = {0}";

            string memberFilter = CRCUtil.FormatIDFilter("TeamID", teamIDs);

            // The subquery selects every UserID that belongs to at least one of the user's teams.
            filter = filter.AddFilter($"UserID in (select UserID from eTeamMember where {memberFilter})");

            var defects = await App.Access.Read<vDefective>("*",
                filter, "EnterTime",
                    DefectiveStatus.Queued.ToString());

            m_defectiveParts = defects;

            c_list.ItemsSource = m_defectiveParts;

            c_function.IsVisible = false;
        }

        async void OnAdd(object sender, EventArgs e)
        {
            await Add();
        }

        public async Task Add()
        {
            try
            {
                DefectivePartPage page = new DefectivePartPage();
                // Reloads the user's own list when the child page confirms an add; OnAppearing
                // will not reload on return.
                page.AddConfirmed += PartPage_AddConfirmed;
                await this.Navigation.PushAsync(page);
            }
            catch(Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void PartPage_AddConfirmed(object sender, eDefective e)
        {
            await ShowMyParts();
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int count = c_list.SelectedItems.Count;

            // Panel is shown for one or more selected items, hidden when the selection is empty.
            c_function.IsVisible = count >= 1;
        }

        async void OnDelete(object sender, EventArgs e)
        {
            // Asks for confirmation before the try block, so declining returns without any data
            // access.
            if (!await App.Confirm("Delete slected parts?", Title))
                return;

            try
            {
                using (new InProgress(this))
                {
                    List<int> ids = new List<int>();

                    foreach (vDefective vpart in c_list.SelectedItems)
                    {
                        ids.Add(vpart.DefectiveID);
                    }

                    // Re-reads the full records by ID, since the list holds vDefective rows rather
                    // than eDefective records.
                    var defects = await App.Access.Read<eDefective>("*",
                        CRCUtil.FormatIDFilter("DefectiveID", ids));

                    defects.Clear();
                        
                    await App.Access.Write(defects);

                    await ShowMyParts();
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnShip(object sender, EventArgs e)
        {
            try
            {
                // Copies the selection into a separate collection handed to the return page, so
                // later changes to c_list selection do not alter it.
                ObservableCollection<vDefective> defects = new ObservableCollection<vDefective>();

                foreach (vDefective vpart in c_list.SelectedItems)
                {
                    defects.Add(vpart);
                }

                DefectiveReturnPage page = new DefectiveReturnPage();
                page.PartList = defects;

                // After shipping, the page always reloads the user's own parts, even if the team
                // list was on screen.
                page.ShipConfirmed += async (object s, EventArgs arg)=>
                {
                    await ShowMyParts();
                };

                await this.Navigation.PushAsync(page);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, this.Title);
            }
        }

        async void OnMyReturn(object sender, EventArgs e)
        {
            try
            {
                await ShowMyParts();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, this.Title);
            }
        }

        async void OnTeamReturn(object sender, EventArgs e)
        {
            try
            {
                // An AppException from a user without teams is caught here and shown as a message.
                await ShowTeamParts();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, this.Title);
            }
        }
    }
}
