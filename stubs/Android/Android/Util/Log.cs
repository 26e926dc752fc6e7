// Stands in for Android.Util.Log (Xamarin.Android, Mono.Android.dll): the system log (logcat).
// Here each entry goes to the console's error stream in logcat's brief form, "I/Tag: message".
using System;

namespace Android.Util
{
    /// <summary>
    /// Writes tagged entries to the log.
    /// </summary>
    public static class Log
    {
        static readonly object s_lock = new object();

        public static int Debug(string tag, string msg)
        {
            return Println('D', tag, msg);
        }

        public static int Info(string tag, string msg)
        {
            return Println('I', tag, msg);
        }

        public static int Warn(string tag, string msg)
        {
            return Println('W', tag, msg);
        }

        /// <summary>
        /// Writes one entry and returns the number of characters written.
        /// </summary>
        static int Println(char priority, string tag, string msg)
        {
            var line = $"{priority}/{tag}: {msg}";
            lock (s_lock)
            {
                Console.Error.WriteLine(line);
            }
            return line.Length;
        }
    }
}
