// Stands in for Xamarin.Essentials.FileSystem: the app's cache and data folders, here folders on
// this machine under RootDirectory instead of the Android app's private storage.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        private static string m_rootDirectory;

        /// <summary>
        /// The folder that plays the app's private storage. It is the XAMARIN_ESSENTIALS_ROOT
        /// environment variable when set, else a folder under the temp folder; a host or test may
        /// set it to a folder of its own.
        /// </summary>
        public static string RootDirectory
        {
            get
            {
                if (m_rootDirectory == null)
                {
                    var root = Environment.GetEnvironmentVariable("XAMARIN_ESSENTIALS_ROOT");
                    m_rootDirectory = string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "xamarin-essentials") : root;
                }
                return m_rootDirectory;
            }
            set { m_rootDirectory = value; }
        }

        /// <summary>
        /// Files the app may lose when storage runs low (Android's CacheDir).
        /// </summary>
        public static string CacheDirectory => Folder("cache");

        /// <summary>
        /// Files the app keeps (Android's FilesDir).
        /// </summary>
        public static string AppDataDirectory => Folder("files");

        internal static string Folder(string name)
        {
            var path = Path.Combine(RootDirectory, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
