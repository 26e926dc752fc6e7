using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    [Collection("App")]
    public class StartTests
    {
        [Fact]
        public void UpdatePromptShowsNewerVersionElseGoesOnToLogin()
        {
            using (var server = ServerFixture.Start("", "--version", "7.0"))
            using (var app = new AppDriver(server))
            {
                app.WaitForPage<UpdatePage>();
                Assert.Contains(app.Find<Label>(), l => l.Text == "New Version 7.0 Is Avaiable\nPlease download and install");
            }
            using (var server = new ServerFixture())
            {
                using (var app = new AppDriver(server))
                    app.WaitForPage<LoginPage>();
                using (var app = new AppDriver(server, server.Server.BaseUrl + "/none/"))
                {
                    Assert.Equal("Alert: Check update: Unexpected response code 404. [Ok]", app.Answer("Ok"));
                    app.WaitForPage<LoginPage>();
                }
            }
        }
    }
}
