/*
 * Checks three mail paths against the shared in-process server. The first is the mail factory,
 * which reads recipients from settings and fills subject and body placeholders. The second is the
 * standard notification templates, which must be stored once per work order progress value. The
 * third is the access object's send call and the static email client, whose mail ends up as text
 * files in the fixture's mail directory. All tests in the class share one fixture, so rows and
 * mail files from earlier tests are still there, and the assertions look for matching entries
 * rather than exact totals.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using evlalin.Tools;
using evlalin.WorkOrders;
using Xunit;

namespace evlalin.Tests.Core
{
    /// <summary>
    /// The class fixture gives every test here the same server and database, so settings and
    /// templates inserted by one test are still present in the next.
    /// </summary>
    public class MailTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public MailTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task FactoryTakesAddressesFromSettingsAndFillsVariables()
        {
            var access = await m_Server.LoginAsync();
            // LoadAddressesFromSettingsRoot reads the settings named by the root plus ".to" and
            // ".cc". The to value splits on a semicolon and the cc value on a comma.
            await access.Insert(new eSetting { SettingName = "notify.close.to", SettingValue = "a@example.com; b@example.com" });
            await access.Insert(new eSetting { SettingName = "notify.close.cc", SettingValue = "not-an-address,c@example.com" });
            var factory = new MailMessageFactory(access) { ExceptionHandler = null };
            await factory.LoadAddressesFromSettingsRoot("notify.close");
            // This address was already loaded from settings, and the To list asserted below still
            // has two entries, so a repeated address is not added again.
            factory.AddToAddress("a@example.com");
            factory.AddVariable("store name", "Fish & Chips");
            factory.AddFormattableVariable("Total", 12.5m);
            factory.AddEnumerableVariable("Lines", new[] { new { Number = 1 }, new { Number = 2 } });

            // Trace: "{ Store Name }" matches the "store name" variable despite the spaces and
            // case, and "{Total:F2}" formats 12.5 as 12.50. "{Lines #{Number}}" repeats "
            // #{Number}" for each element, giving " #1 #2". "{missing}" has no variable and
            // becomes empty. The html tag makes the body HTML, so the ampersand is encoded.
            var html = factory.Create("Closed: {store name}", "<html>{ Store Name } owes {Total:F2};{Lines #{Number}}{missing}</html>");
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, html.To.Select(a => a.Address));
            Assert.Equal("c@example.com", Assert.Single(html.CC).Address);
            Assert.Equal("Closed: Fish & Chips", html.Subject);
            Assert.True(html.IsBodyHtml);
            Assert.Equal("<html>Fish &amp; Chips owes 12.50; #1 #2</html>", html.Body);

            // A body without markup is not HTML, so the ampersand stays literal.
            Assert.Equal("Fish & Chips", factory.Create("s", "{store name}").Body);

            factory.AddEnumerableVariable("Parts", new[] { "Fuse", "V-belt" });
            // For string elements, {Length} reads each string's length: "Fuse" gives 4 and
            // "V-belt" gives 6.
            Assert.Equal(" [4] [6]", factory.Create("s", "{Parts [{Length}]}").Body);
        }

        [Fact]
        public async Task StandardTemplatesAreWrittenOncePerProgress()
        {
            var access = await m_Server.LoginAsync();
            var tools = new StandardNotificationEmailTools();
            await tools.InsertTemplate(access);
            await tools.InsertTemplate(access);

            var templates = await access.ReadAll<eNotificationTemplate>();
            // One template per progress value except one.
            Assert.Equal(Enum.GetValues(typeof(WorkOrderProgress)).Length - 1, templates.Count);
            var dispatched = templates.Single(t => t.Action == nameof(WorkOrderProgress.TechDispatched)).EmailContent;
            Assert.Contains("Technician dispatched", dispatched);
            // The {Info} placeholder is replaced when the stored template is built.
            Assert.DoesNotContain("{Info}", dispatched);
            Assert.NotEqual(tools.ConvertEmailHTML(WorkOrderProgress.NewOrder), tools.ConvertEmailHTML(WorkOrderProgress.OrderClosed));
        }

        [Fact]
        public async Task SendMailAndEmailClientReachTheMailService()
        {
            var access = await m_Server.LoginAsync();
            var message = new MailMessage("tech@example.com", "office@example.com", "Parts used", "Two rolls");
            await access.SendMail(message, new MailAttachment("list.txt", "text/plain", new byte[] { 65, 66 }));

            // ServiceAddress is static, so it must point at this fixture's server before Send is
            // called.
            EmailClient.ServiceAddress = new Uri(m_Server.Server.BaseUrl);
            EmailClient.Send("tech@example.com", "boss@example.com", "lead@example.com", "", "Daily report", "<b>All done</b>");

            var mails = Directory.GetFiles(m_Server.MailDir, "*.txt").Select(File.ReadAllText).ToList();
            Assert.Contains(mails, m => m.Contains("To: office@example.com") && m.Contains("Subject: Parts used") && m.Contains("Attachment: list.txt (text/plain, 2 bytes)"));
            Assert.Contains(mails, m => m.Contains("To: boss@example.com") && m.Contains("Cc: lead@example.com") && m.Contains("Content-Type: text/html") && m.Contains("<b>All done</b>"));
            // The attachment is saved beside the mails under a name ending "-list.txt", and Single
            // requires exactly one such file.
            Assert.Equal("AB", File.ReadAllText(Directory.GetFiles(m_Server.MailDir, "*-list.txt").Single()));
        }
    }
}
