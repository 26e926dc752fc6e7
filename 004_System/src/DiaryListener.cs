/*
 * A trace listener that appends each message to a per-day log file in one folder, optionally
 * prefixed by a category, and prunes that folder in the background. The constructor creates the
 * folder if needed and starts a timer whose first run comes five seconds later. Each run deletes
 * files in the folder that have not been accessed for 90 days, then reschedules itself one day
 * out. Write and WriteLine without a category pass an empty category to the category overloads,
 * which do the file access.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System
{
    public class DiaryListener : TraceListener
    {
        #region Ctor

        public string Folder { get; set; }
        private System.Timers.Timer Timer { get; set; }

        public DiaryListener(string flder)
            : base()
        {
            Folder = flder;
            if (!Directory.Exists(Folder))
            {
                Directory.CreateDirectory(Folder);
            }
            Timer = new System.Timers.Timer();
            Timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
            Timer.Interval = TimeSpan.FromSeconds(5).TotalMilliseconds;
            Timer.Start();
        }

        #endregion

        #region Background Worker

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping first keeps a slow cleanup from overlapping the next tick; errors during
            // cleanup are swallowed so the timer is always started again below.
            Timer.Stop();

            try
            {
                var di = new DirectoryInfo(Folder);
                // The cutoff is 90 days before DateTimeExtensions.Today(); ClearFiles compares it
                // with each file's last access time, not its write time.
                var expires = DateTimeExtensions.Today().AddDays(-90);
                di.ClearFiles(expires);
            }
            catch
            {
            }

            Timer.Interval = TimeSpan.FromDays(1).TotalMilliseconds;
            Timer.Start();
        }

        #endregion

        #region Overrides

        public override void Write(string message)
        {
            Write(message, "");
        }

        public override void WriteLine(string message)
        {
            WriteLine(message, "");
        }

        #endregion

        #region File access helpers

        private static string m_lock = "diary";

        public override void Write(string message, string category)
        {
            DateTime dt = DateTime.Now;
            // With category "Sql" the name is "Sql_" followed by the date name; an empty category
            // leaves just the date name, so each day starts a new file.
            string fileName = dt.ToString("yyyy-MM-dd") + ".log";
            if (category != "")
            {
                fileName = category + "_" + fileName;
            }
            FileInfo fi = new FileInfo(Path.Combine(Folder, fileName));

            lock (m_lock)
            {
                // The static lock is shared by every instance, so appends from all listeners in
                // the process are serialized; each entry is the local long time, a newline, then
                // the message, with no trailing newline unless WriteLine added one.
                File.AppendAllText(fi.FullName, dt.ToLongTimeString() + Environment.NewLine + message);
            }
        }

        public override void WriteLine(string message, string category)
        {
            Write(message + Environment.NewLine, category);
        }

        #endregion
    }
}
