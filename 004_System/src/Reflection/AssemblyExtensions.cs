using System.IO;

namespace System.Reflection
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// The text of the embedded resource of that full name; throws if there is none.
        /// </summary>
        public static string ReadText(this Assembly assembly, string name)
        {
            using (var stream = assembly.GetManifestResourceStream(name))
            {
                if (stream == null)
                    throw new FileNotFoundException($"Resource '{name}' not found in {assembly.GetName().Name}.", name);
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        public static Version GetVersion(this Assembly assembly)
        {
            return assembly.GetName().Version;
        }
    }
}
