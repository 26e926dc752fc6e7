// Stands in for an Android phone running the app: it launches MainActivity (see Host), prints each
// page the app shows as it changes, and answers the app's dialogs with the lines it reads from
// standard input. End of input or Ctrl-C stops it.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    /// <summary>
    /// Command line: <c>--api URL</c>, <c>--report URL</c>, <c>--update URL</c> (the servers;
    /// report and update default to the API server's URL) and <c>--position LAT,LON</c> (where the
    /// device is; without it the device has no fix).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string Option(string name, string fallback)
            {
                var i = Array.IndexOf(args, name);
                return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
            }

            var api = Option("--api", "http://127.0.0.1:5080");
            var position = Option("--position", null)?.Split(',');
            if (position != null)
                Geolocation.Position = new Location(double.Parse(position[0], CultureInfo.InvariantCulture), double.Parse(position[1], CultureInfo.InvariantCulture));

            // The user: each line answers the dialog on screen (a page's dialog, else the next of
            // the app's UserDialogs).
            var ended = new ManualResetEventSlim();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    try
                    {
                        if (PageDialog.Current != null)
                            PageDialog.Current.Answer(line);
                        else
                            Acr.UserDialogs.UserDialogs.Answer(line);
                    }
                    catch (ArgumentException e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
                ended.Set();
            }) { IsBackground = true }.Start();

            // The screen: prints the page shown whenever it or its title changes.
            var handler = new Handler(Looper.MainLooper);
            string shown = null;
            Action watch = null;
            watch = () =>
            {
                var page = Host.CurrentPage;
                var text = page == null ? null : $"[page] {page.GetType().Name} \"{page.Title}\"";
                if (text != shown && text != null)
                    Console.WriteLine(text);
                shown = text;
                handler.PostDelayed(watch, 100);
            };
            handler.Post(watch);

            // The launch may wait for an answer (an alert at start), so it runs beside the input.
            var launch = Task.Run(() => Host.Launch(api, Option("--report", api), Option("--update", api)));
            ended.Wait();
            if (launch.IsCompletedSuccessfully)
            {
                Host.Instrumentation.RunOnMainSync(launch.Result.Finish);
                Looper.MainLooper.WaitUntilIdle(TimeSpan.FromSeconds(5));
            }
        }
    }
}
