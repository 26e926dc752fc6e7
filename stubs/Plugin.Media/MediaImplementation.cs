// Stands in for Plugin.Media's Android MediaImplementation. The camera here is the caller: each
// photo taken is the next file that the host or a test put in Supplied (none there: the user
// cancelled). The photo is stored as the camera would store it, under the asked name in the app's
// pictures folder, and with SaveToAlbum a copy goes to the album folder.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public class MediaImplementation : IMedia
    {
        private bool m_initialized;

        /// <summary>
        /// Paths of the photos the camera will take, in order.
        /// </summary>
        public static ConcurrentQueue<string> Supplied { get; } = new ConcurrentQueue<string>();

        /// <summary>
        /// The folder that plays the app's pictures folder and the public album; a host or test may
        /// set it.
        /// </summary>
        public static string PicturesDirectory { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "plugin-media");

        public bool IsCameraAvailable { get; set; } = true;

        public bool IsTakePhotoSupported => IsCameraAvailable;

        public Task<bool> Initialize()
        {
            m_initialized = true;
            return Task.FromResult(true);
        }

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            if (!m_initialized)
                throw new InvalidOperationException("Call Initialize before using the camera.");
            if (!IsCameraAvailable)
                throw new NotSupportedException("No camera available.");
            if (!Supplied.TryDequeue(out var source))
            {
                Console.WriteLine("[Camera] cancelled");
                return Task.FromResult<MediaFile>(null);
            }
            var name = string.IsNullOrWhiteSpace(options?.Name) ? "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".jpg" : options.Name;
            var path = Store(source, System.IO.Path.Combine(PicturesDirectory, "Pictures"), name);
            string albumPath = null;
            if (options != null && options.SaveToAlbum)
                albumPath = Store(source, System.IO.Path.Combine(PicturesDirectory, "Album"), name);
            Console.WriteLine("[Camera] took " + path);
            return Task.FromResult(new MediaFile(path, albumPath));
        }

        /// <summary>
        /// Copies the photo into the folder under the name, or under name_1, name_2… when taken.
        /// </summary>
        private static string Store(string source, string folder, string name)
        {
            Directory.CreateDirectory(folder);
            var stem = System.IO.Path.GetFileNameWithoutExtension(name);
            var extension = System.IO.Path.GetExtension(name);
            var path = System.IO.Path.Combine(folder, name);
            for (var i = 1; File.Exists(path); i++)
                path = System.IO.Path.Combine(folder, stem + "_" + i + extension);
            File.Copy(source, path);
            return path;
        }
    }
}
