// Stands in for an Android phone running the app: it launches MainActivity (see Host), prints each
// page the app shows (and what is on it) as it changes, and takes the lines it reads from standard
// input as the user's answers to the app's dialogs or, when none waits, as touches on the screen
// (see Screen). End of input or Ctrl-C stops it.
using System;
using System.Diagnostics.Metrics;
using System.Globalization;
using System.IO;
using System.Linq;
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
            Run(args, Console.In, Console.Out);
        }

        /// <summary>
        /// Runs the phone with the user's lines read from input and the screen printed to output,
        /// until input ends.
        /// </summary>
        public static void Run(string[] args, TextReader input, TextWriter output)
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
            output = TextWriter.Synchronized(output);

            // The app's requests on their way (a page fills in when their answers come).
            long requests = 0;
            using var network = new MeterListener();
            network.InstrumentPublished = (instrument, listener) =>
            {
                if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
                    listener.EnableMeasurementEvents(instrument);
            };
            network.SetMeasurementEventCallback<long>((instrument, change, tags, state) => Interlocked.Add(ref requests, change));
            network.Start();

            // The screen: prints the page shown, and what it shows, whenever it or its title changes
            // (once the app's requests are answered and its loading indicator is gone, so that the
            // page has filled in).
            var handler = new Handler(Looper.MainLooper);
            string shown = null;
            void ShowPage()
            {
                var page = Host.CurrentPage;
                var text = page == null ? null : $"[page] {page.GetType().Name} \"{page.Title}\"";
                if (text != shown && text != null)
                {
                    output.WriteLine(text);
                    foreach (var shows in Screen.Show(page))
                        output.WriteLine(shows);
                }
                shown = text;
            }
            Action watch = null;
            watch = () =>
            {
                if (Interlocked.Read(ref requests) == 0 && !Acr.UserDialogs.UserDialogs.IsLoading)
                    ShowPage();
                handler.PostDelayed(watch, 100);
            };
            handler.Post(watch);

            // The launch may wait for an answer (an alert at start), so it runs beside the input.
            var launch = Task.Run(() => Host.Launch(api, Option("--report", api), Option("--update", api)));

            // The user: each line answers the dialog on screen (a page's dialog, else one of the
            // app's UserDialogs), or else touches the page on screen.
            int answered;
            lock (Acr.UserDialogs.UserDialogs.Shown)
                answered = Acr.UserDialogs.UserDialogs.Shown.Count;
            // The user waits (at most 30 seconds) for the app to start and to settle, its loading
            // indicator gone, its requests answered and its main thread idle, unless a dialog waits;
            // and looks at the page.
            void Settle()
            {
                var end = DateTime.UtcNow.AddSeconds(30);
                while (PageDialog.Current == null && answered == Acr.UserDialogs.UserDialogs.Shown.Count && (!launch.IsCompleted || Acr.UserDialogs.UserDialogs.IsLoading || Interlocked.Read(ref requests) > 0 || !Looper.MainLooper.WaitUntilIdle(TimeSpan.Zero)) && DateTime.UtcNow < end)
                    Thread.Sleep(50);
                if (launch.IsCompletedSuccessfully)
                    Host.Instrumentation.RunOnMainSync(ShowPage);
            }

            string line;
            while ((line = input.ReadLine()) != null)
            {
                Settle();
                try
                {
                    if (PageDialog.Current != null)
                        PageDialog.Current.Answer(line);
                    else if (answered < Acr.UserDialogs.UserDialogs.Shown.Count)
                    {
                        answered++;
                        Acr.UserDialogs.UserDialogs.Answer(line);
                    }
                    else
                    {
                        // What the line names may be still on its way to the screen: the user looks
                        // for it for up to 5 seconds.
                        string[] reply = null;
                        for (var end = DateTime.UtcNow.AddSeconds(5); ; Thread.Sleep(100))
                        {
                            Host.Instrumentation.RunOnMainSync(() => reply = Screen.Touch(line, launch.IsCompletedSuccessfully ? launch.Result : null).Where(t => t != null).ToArray());
                            if (reply.FirstOrDefault()?.StartsWith(Screen.NotOnScreen) != true || DateTime.UtcNow > end)
                                break;
                        }
                        foreach (var text in reply)
                            output.WriteLine(text);
                    }
                }
                catch (ArgumentException e)
                {
                    output.WriteLine(e.Message);
                }
            }
            Settle();
            if (launch.IsCompletedSuccessfully)
            {
                Host.Instrumentation.RunOnMainSync(launch.Result.Finish);
                Looper.MainLooper.WaitUntilIdle(TimeSpan.FromSeconds(5));
            }
        }
    }
}
