using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TechKeyStatusPage : ContentPage
	{
		public TechKeyStatusPage()
		{
			InitializeComponent();
		}

		async void OnAppearing(object sender, EventArgs e)
		{
			try
			{
				using (new InProgress(this))
				{
					if (await App.Access.HasPermission(Permission.MobileViewAllTechKeyStatus))
						c_showAll.IsVisible = true;

					await ShowTeamStatus();
				}
			}
			catch (Exception x)
			{
				await App.ShowMessage(x, Title);
			}
		}

		async Task ShowAllTechStatus()
		{
			const string filter = "Status = {0} and  KeyAuditID in (select Max(KeyAuditID) as LastID from vKeyAudit where StartTimeLocal >= {1} group by TechnicianID)";

			var list = (await App.Access.Read<vKeyAudit>("*", filter, "UserName", TechnicianStatus.Active.ToString(), DateTime.Now.AddDays(-7))).ToList();
			c_status.ItemsSource = list;
		}

		async Task ShowTeamStatus()
		{
			var list = await App.Access.Read<eTeamMember>("*", "UserID = {0}", "", App.UserID);
			if (list.Count == 0)
				c_status.ItemsSource = null;
			else
			{
				string filter = "Status = {0}";
				filter = filter.AddFilter($"TechnicianID in (select UserID from eTeamMember where {LANSARAUtil.FormatIDFilter("TeamID", LANSARAUtil.ExtractIDList(list, "TeamID"), false)})");
				filter = filter.AddFilter(@"KeyAuditID in (select Max(KeyAuditID) as LastID from vKeyAudit where StartTimeLocal >= {1} group by TechnicianID)");
				var status = (await App.Access.Read<vKeyAudit>("*", filter, "UserName", TechnicianStatus.Active.ToString(), DateTime.Now.AddDays(-7))).ToList();
				c_status.ItemsSource = status;
			}
		}

		async void OnMyTeam(object sender, EventArgs e)
		{ 
            try
            {
                await ShowTeamStatus();
            }
            catch (Exception x)
            {
                await App.ShowMessage(x, "LANSARA Mobile");
            }
        }

		async void OnAllTech(object sender, EventArgs e)
		{ 
            try
			{
				await ShowAllTechStatus();
			}
			catch (Exception x)
			{
				await App.ShowMessage(x, "LANSARA Mobile");
			}
		}

    }
}
