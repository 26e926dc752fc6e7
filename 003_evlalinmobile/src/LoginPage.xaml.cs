/*
 * Signs a user in with the email and password held in App.Setting. On success it saves the
 * settings, stores the token and user details on App, and loads technician, timezone and
 * resolution-code data. On Android it then starts or stops location reporting, and navigates to
 * Paging or WorkOrders. The settings become the page's binding context on its first appearance.
 */
using System;
using System.Threading.Tasks;
using System.Xml.Linq;
using Acr.UserDialogs;
using evlalin.ThirdParty.Sybeno;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginPage: ContentPage {
		public LoginPage() {
			InitializeComponent();
		}

		/// <summary>
		/// Counts appearances so that Init runs only on the first one.
		/// </summary>
		private int m_appearCount = 0;

		async void OnLogin(object sender, EventArgs e) {
			await this.TryAsync(async () => {
				var result = await App.Access.Login(App.Setting.Email, App.Setting.Password);

				// Settings are saved only after Login returns without throwing.
				App.Setting.Save();
				App.Access.Token = result.GetAttrValue<string>("Token");
				App.UserID = result.GetAttrValue<int>("UserID");
				App.UserName = result.GetAttrValue<string>("UserName");
				App.UserTimezone = result.GetAttrValue<string>("Timezone");
				App.Tech = await new CRCUtil(App.Access).GetTech(App.UserID);
				await Tz.InitializeAsync(App.Access);

				await ResolutionCodeTools.InitThirdPartyCodes(App.Access);

				WorkTasksPage.FreshStart = true;

				if (DeviceInfo.Platform == DevicePlatform.Android )  await StartLocationReporting();

				// Pending acknowledgements take priority over the work-order list.
				if (await AcknowledgePage.HasPendingRequest()) {
					await Shell.Current.GoToAsync("//Paging");
				} else {
					await Shell.Current.GoToAsync("//WorkOrders");
				}

				(Shell.Current as AppShell).RemoveLoginEntgry();
			});
		}

		async Task StartLocationReporting() {
			try {
				var tech = await new CRCUtil(App.Access).GetTechnician(App.UserID);
				// A missing technician or one without ReportLocation stops any running reporter.
				if (tech == null || ! tech.ReportLocation) {
					if (App.ReportLocationRunning) {
						DependencyService.Get<ILocationReporter>().Stop();
					}
					return;
				}

				var interval = (await new Config(App.Access).Get("mapping.locationReportingInterval")).ToInt();
				// A configured value of 0 or less falls back to 60 seconds; for example, 30
				// becomes 30000 ms below.
				if (interval <= 0) interval = 60;

				var reporter = DependencyService.Get<ILocationReporter>();
				reporter.Interval = interval * 1000;
				reporter.Start();
				App.ReportLocationRunning = true;
			} catch (Exception e) {
				// Errors are shown here rather than rethrown, so login navigation still proceeds.
				await App.ShowMessage(e, Title);
			}
		}

		async void ForgotPasswordTapped(object sender, EventArgs e) {
			var confirm = await App.Confirm("A temporary password will be sent to your email. Continue?",Title);
			if (!confirm) return;

			await this.TryAsync(async () => {
				await App.Access.CreateTemporaryPassword(App.Setting.Email);
			});
		}

		void OnAppearing(object sender, EventArgs e) {
			m_appearCount++;
			// Later appearances leave the existing binding untouched.
			if (m_appearCount == 1) Init();
		}

		void Init() {
			BindingContext = App.Setting;
			c_version.Text = "CRC Mobile 6.0";
		}
	}
}
