// Stands in for Plugin.Media.Abstractions.MediaFile: a photo file that the camera stored.
using System.IO;

namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
        public MediaFile(string path, string albumPath)
        {
            Path = path;
            AlbumPath = albumPath;
        }

        public string Path { get; }

        public string AlbumPath { get; }

        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }
    }
}
