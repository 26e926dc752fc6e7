/*
 * Checks startup and local storage: the version check either stops on UpdatePage or goes on to
 * login, and the local SQL builder writes dates the same way under any culture.
 */
using System;
using System.Globalization;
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
            // The extra fixture arguments make the server report a newer version, so the app stops
            // on UpdatePage.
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
                // A base URL with a path the server doesn't serve gives a 404. The app reports it
                // in an alert and still goes on to LoginPage.
                using (var app = new AppDriver(server, server.Server.BaseUrl + "/none/"))
                {
                    Assert.Equal("Alert: Check update: Unexpected response code 404. [Ok]", app.Answer("Ok"));
                    app.WaitForPage<LoginPage>();
                }
            }
        }

        [Fact]
        public void LocalRowsWriteDatesAsInvariantIsoText()
        {
            var culture = CultureInfo.CurrentCulture;
            try
            {
                // de-DE would format dates with dots and use a decimal comma. Passing here shows
                // GetPropValue ignores the current culture, quoting the value for SQL with the
                // half second written as .5.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal("'2024-03-05 14:30:00.5'", SQLCommandCreator.GetPropValue(new { Time = new DateTime(2024, 3, 5, 14, 30, 0, 500) }, "Time"));
            }
            finally
            {
                // Restoring the culture in finally keeps other tests on this thread unaffected.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
