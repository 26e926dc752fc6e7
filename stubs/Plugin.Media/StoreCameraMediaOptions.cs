// Stands in for Plugin.Media.Abstractions.StoreCameraMediaOptions: where a new photo is stored.
namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
        /// <summary>
        /// The photo's file name; a free name is made from it when the file exists.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Also put a copy in the public album.
        /// </summary>
        public bool SaveToAlbum { get; set; }
    }
}
