// Stands in for Xamarin.Essentials.FilePicker and FileResult: the file the user would pick is one
// that the host or a test put in FilePicker.Supplied; with none there, the user cancelled.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FilePicker
    {
        /// <summary>
        /// Paths of the files to be picked, one per PickAsync, in order.
        /// </summary>
        public static ConcurrentQueue<string> Supplied { get; } = new ConcurrentQueue<string>();

        public static Task<FileResult> PickAsync()
        {
            if (!Supplied.TryDequeue(out var path))
            {
                Console.WriteLine("[FilePicker] cancelled");
                return Task.FromResult<FileResult>(null);
            }
            if (!File.Exists(path))
                throw new FileNotFoundException("The picked file does not exist.", path);
            Console.WriteLine("[FilePicker] picked " + path);
            return Task.FromResult(new FileResult(path));
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }

        public string FileName { get; set; }

        public Task<Stream> OpenReadAsync()
        {
            return Task.FromResult<Stream>(File.OpenRead(FullPath));
        }
    }
}
