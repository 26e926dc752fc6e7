// Stands in for Xamarin.Essentials.Launcher, OpenFileRequest and ReadOnlyFile: each URI or file
// handed to another app is recorded in Launcher.Opened and printed, since this machine has no
// other apps to open them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        /// <summary>
        /// Every URI and file path opened, in order.
        /// </summary>
        public static List<string> Opened { get; } = new List<string>();

        public static Task OpenAsync(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            Record(uri.AbsoluteUri);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens a file of this app in the app that handles its type; the file must exist.
        /// </summary>
        public static Task OpenAsync(OpenFileRequest request)
        {
            if (request?.File == null)
                throw new ArgumentNullException(nameof(request));
            if (!File.Exists(request.File.FullPath))
                throw new FileNotFoundException("The file to open does not exist.", request.File.FullPath);
            Record(request.File.FullPath);
            return Task.CompletedTask;
        }

        private static void Record(string target)
        {
            lock (Opened)
            {
                Opened.Add(target);
            }
            Console.WriteLine("[Launcher] open " + target);
        }
    }

    public class OpenFileRequest
    {
        public string Title { get; set; }

        public ReadOnlyFile File { get; set; }
    }

    public class ReadOnlyFile
    {
        public ReadOnlyFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }
}
