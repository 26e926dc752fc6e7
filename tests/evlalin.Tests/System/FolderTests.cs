/*
 * Tests the app-folder helpers, daily trace logs, XML settings, directory maintenance and the
 * message translation table. Folders.SetAppFolder is expected to create the app and log folders
 * and to append a DiaryListener to Trace.Listeners. The first test therefore records the listener
 * count beforehand and removes that entry afterwards. Culture state is process-wide, so this class
 * shares the "Culture" collection with NetTests, and xUnit does not run the two in parallel. Each
 * test restores its state in finally.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>
    /// A plain class for the Save and Load round trip. Loading a missing file is expected to give
    /// an instance with default values, so User is null.
    /// </summary>
    public class Profile
    {
        public string User { get; set; }
        public int Port { get; set; }
    }

    /// <summary>J23 app folders, settings, diary logs, single instance; J24 message tables.</summary>
    [Collection("Culture")]
    public class FolderTests
    {
        [Fact]
        public void AppFolderHoldsSettingsDataAndDailyLogs()
        {
            // A unique name per run keeps the test away from any real app folder and from earlier
            // runs.
            var app = "evlalin-test-" + Guid.NewGuid().ToString("N");
            var listeners = Trace.Listeners.Count;
            Folders.SetAppFolder(app);
            try
            {
                Assert.Equal(app, Folders.AppDirectory.Name);
                Assert.True(Folders.LogsDirectory.Exists);
                // The listener added by SetAppFolder is expected at the old count's index, which
                // means it was appended last.
                var diary = Assert.IsType<DiaryListener>(Trace.Listeners[listeners]);
                diary.WriteLine("started", "svc");
                // The log file name is the category passed to WriteLine, an underscore, then
                // today's local date as yyyy-MM-dd.
                var log = Path.Combine(diary.Folder, "svc_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                Assert.EndsWith("started" + Environment.NewLine, File.ReadAllText(log));

                var profile = Folders.ProfileDirectory;
                // Reading a setting before the file exists is expected to give the type's default,
                // which is 0 for int.
                Assert.Equal(0, profile.GetSetting<int>("settings.xml", "Port"));
                profile.SetSetting("settings.xml", "Port", 8080);
                profile.SetSetting("settings.xml", "Host", "srv");
                Assert.Equal(8080, profile.GetSetting<int>("settings.xml", "Port"));
                Assert.Equal("srv", profile.GetSetting<string>("settings.xml", "Host"));
                profile.Save("profile.xml", new Profile { User = "tech1", Port = 9 });
                Assert.Equal("tech1", profile.Load<Profile>("profile.xml").User);
                Assert.Null(profile.Load<Profile>("none.xml").User);

                // A negative check only: no other instance runs under this freshly made app name.
                Assert.False(SingleInstance.IsRunning());
            }
            finally
            {
                // The diary listener is removed before the folder is deleted, so later tracing
                // does not target a folder that is gone.
                Trace.Listeners.RemoveAt(listeners);
                Folders.AppDirectory.Delete(true);
            }
        }

        [Fact]
        public void OldFilesArePurgedAndFoldersCopied()
        {
            var root = Directory.CreateTempSubdirectory();
            try
            {
                var logs = root.GetSubDirectory("Logs");
                File.WriteAllText(Path.Combine(logs.FullName, "old.log"), "x");
                // old.log's last access time is set 91 days back, one day past the 90-day cutoff
                // given to ClearFiles. new.log keeps its current time and survives.
                File.SetLastAccessTime(Path.Combine(logs.FullName, "old.log"), DateTime.Today.AddDays(-91));
                File.WriteAllText(Path.Combine(logs.FullName, "new.log"), "y");
                // f.delete sits in a subfolder. ClearFiles leaves it alone, CopyTo carries it into
                // Copy/a, and only ClearUpdatedFiles is expected to remove it.
                File.WriteAllText(Path.Combine(logs.GetSubDirectory("a").FullName, "f.delete"), "z");
                logs.ClearFiles(DateTime.Today.AddDays(-90));
                Assert.Equal(new[] { "new.log" }, logs.GetFiles().Select(f => f.Name));
                logs.CopyTo(root.GetSubDirectory("Copy"));
                Assert.True(root.GetSubDirectory("Copy", "a").Contains("f.delete"));
                logs.ClearUpdatedFiles();
                Assert.False(logs.GetSubDirectory("a").Contains("f.delete"));
                root.GetSubDirectory("Copy").Clear();
                Assert.Empty(root.GetSubDirectory("Copy").GetFileSystemInfos());
            }
            finally
            {
                root.Delete(true);
            }
        }

        [Fact]
        public void MessagesTranslateGrowAndPersist()
        {
            var root = Directory.CreateTempSubdirectory();
            try
            {
                // The second entry has no => separator. It is loaded next to a valid entry and
                // must not stop the load.
                Culture.Load("fr-CA", new[] { "Order {0} is closed=>La commande {0} est fermée", "no separator" });
                Culture.Load("en-US", new string[0]);
                Culture.SetCulture("fr-CA");
                Assert.Equal("La commande 42 est fermée", new AppException("Order {0} is closed", 42).Message);
                // The flag is reset so that the next assertion shows that translating an unknown
                // text marks the table modified.
                Culture.IsModified = false;
                Assert.Equal("Unknown part", Culture.Translate("Unknown part"));
                Assert.True(Culture.IsModified);
                Assert.Equal("12", Culture.Translate("{0}", 12));

                root.SaveCultureMessages();
                Culture.Cultures.Clear();
                root.LoadCultures();
                // Six cultures are expected after saving and reloading, though only fr-CA and
                // en-US were loaded by name in this test.
                Assert.Equal(6, Culture.Cultures.Count);
                Assert.Equal("La commande 7 est fermée", Culture.Translate("Order {0} is closed", 7));
                Culture.SetCulture("en-US");
                // Under en-US, unknown text and the known message both come back untranslated,
                // with arguments still filled in.
                Assert.Equal("Unknown part", Culture.Translate("Unknown part"));
                Assert.Equal("Order 7 is closed", Culture.Translate("Order {0} is closed", 7));
            }
            finally
            {
                Culture.Cultures.Clear();
                Culture.SetCulture("en-US");
                root.Delete(true);
            }
        }
    }
}
