// Stands in for the IDeserializer of Xamarin.Forms.Platform.Android: keeps Application.Properties
// in the app's own storage (the file PropertyStore.forms), so they last from one run to the next.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Reads and writes the application's properties.
    /// </summary>
    internal sealed class Deserializer : IDeserializer
    {
        const string PropertyStoreFile = "PropertyStore.forms";

        /// <summary>
        /// The properties saved last, or null when none were saved or the file can't be read.
        /// </summary>
        public async Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            var store = Device.PlatformServices.GetUserStoreForApplication();
            if (!await store.GetFileExistsAsync(PropertyStoreFile))
                return null;
            using (var stream = await store.OpenFileAsync(PropertyStoreFile, FileMode.Open, FileAccess.Read))
            {
                if (stream.Length == 0)
                    return null;
                try
                {
                    return (IDictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream);
                }
                catch (Exception e)
                {
                    Log.Warning("Application", "Could not deserialize properties: " + e.Message);
                    return null;
                }
            }
        }

        public async Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            properties = new Dictionary<string, object>(properties);
            var store = Device.PlatformServices.GetUserStoreForApplication();
            using (var stream = await store.OpenFileAsync(PropertyStoreFile, FileMode.Create, FileAccess.Write))
                new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, properties);
        }
    }
}
