/*
 * Starts the app and holds session state that other pages share. On construction it asks
 * MobileUpdateManager for the latest release; if that is newer than AppVersion it shows UpdatePage
 * and returns early, skipping the API client and settings setup. Otherwise it builds a
 * MobileAccess client for ApiServer, loads AppSetting and shows AppShell. Static properties keep
 * the signed-in user, technician and settings for the session. Lifecycle hooks flag WorkTasksPage
 * for a fresh load after a long sleep, and exceptions go to a dated log file.
 */
using evlalin.mobile;
using Microsoft.Data.Sqlite;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace evlalin.mobile
{
    public partial class App : Application
    {
        public const string AppVersion = "6.0";
        public const string Title = "LANSARA Mobile";
        public static AppSetting Setting { get; set; }

        public static MobileAccess Access { get; private set; }
        public static string UserName { get; set; }

        public static string UserTimezone { get; set; }

        public static int UserID { get; set; }

        public static vTechnician Tech { get; set; }

        /// <summary>
        /// False whenever Tech is null; otherwise it follows the technician's own flag.
        /// </summary>
        public static bool IsThirdParty { 
            get
            {
                return Tech != null && Tech.IsThirdParty;
            } 
        }

        public static string ApiServer = "https://api.service.example";
        public static string ReportServer = "https://report.service.example";
        public static bool ReportLocationRunning = false;

        public App()
        {
            InitializeComponent();
            // Hooked before anything else so that unhandled exceptions from later work reach Log.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            VersionTracking.Track();
            var version = CheckNewVersion();
            // An empty string means no newer release or a failed check; any other value is the
            // newer version number.
            if(version != "")
            {
                MainPage = new UpdatePage()
                {
                    Version = version,
                };
                return;
            }

            // An existing client is kept only while ReportLocationRunning is true.
            if (Access == null || !ReportLocationRunning)
            {
                Access = new MobileAccess(ApiServer);
            }

            Setting = new AppSetting();
            Setting.Load();
            MainPage = new AppShell();
        }

        private static string CheckNewVersion()
        {
            try
            {
                // The caller waits on the async fetch. For example, "6.1" is newer than "6.0" and
                // is returned, while "6.0" gives "". A parse or network exception also gives "".
                var release = MobileUpdateManager.GetLatestRelease().Result;
                if (!string.IsNullOrEmpty(release) && Version.Parse(release) > Version.Parse(AppVersion))
                {
                    return release;
                }
                return "";
            }
            catch
            {
                return "";
            }


        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            App.Log(e.ExceptionObject as Exception);
        }


        protected override void OnStart()
        {
        }

        private DateTime? m_lastSleepTime = null;
        protected override void OnSleep()
        {
            m_lastSleepTime = DateTime.Now;
        }

        protected override void OnResume()
        {
            int autoLoadDelay = 5;
            // Example: sleeping for 7 minutes gives 7 > 5, so the flag is set, but 4 minutes does
            // not. The timestamp is cleared so each sleep is counted once.
            if (m_lastSleepTime.HasValue)
            {
                var spent = DateTime.Now - m_lastSleepTime.Value;
                m_lastSleepTime = null;
                if (spent.TotalMinutes > autoLoadDelay)
                {
                    WorkTasksPage.FreshStart = true;

                }
            }

        }

        public static async Task ShowMessage(string message, string title = Title)
        {
            await Acr.UserDialogs.UserDialogs.Instance.AlertAsync(message, title);
        }
        public static async Task ShowMessage(Exception ex, string title = Title)
        {
            await ShowMessage(ex.GetDescription(), title);
            // AppException messages are only shown; every other exception is also written to the
            // log.
            if (!(ex is AppException))
            {
                App.Log(ex);
            }
        }

        public static async Task<bool> Confirm(string msg, string title = Title)
        {
            return await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(msg, title, "Yes", "No");
        }

        /// <summary>
        /// 将错误日志追加保存到应用数据目录中以当天日期命名的日志文件
        /// </summary>
        /// <param name="exception"></param>
        public static void Log(Exception exception)
        {

            // One file per day in yyyy-MM-dd form; entries are appended, so a day's errors
            // accumulate.
            var fileName = DateTime.Today.ToString("yyyy-MM-dd") + ".log";
            var logFilePath = Path.Combine(FileSystem.AppDataDirectory, fileName);
            var head = DateTime.Now.ToString("HH:mm:ss")
                + " -------------------------" + "\n";
            var txt = head;
            txt += exception.GetDescription() + "\n";
            txt += exception.StackTrace + "\n";
            File.AppendAllText(logFilePath, txt);
        }
    }
}
