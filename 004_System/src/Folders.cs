/*
 * Keeps an application folder on disk and reads and writes XML files inside it. SetAppFolder sets
 * AppDirectory to a folder for the application under the root of the drive that holds the Windows
 * folder, and adds a trace listener for a logs location. The directory properties all derive from
 * AppDirectory, so they depend on that call having run first. Load and Save work on any directory
 * passed to them, mapping a file either to a raw XElement or, for other types, to an XmlSerializer
 * object. GetSetting and SetSetting use Load and Save for single named values in a settings file,
 * and culture text files are written and read under names taken from each culture's English name.
 */
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Reflection;
using System.Security.Principal;
using System.Globalization;
using System.Diagnostics;
using System.Date;
using System.Xml.Serialization;
using System.IO;
using System;

namespace System
{
    public static class Folders
    {
        /// <summary>
        /// Can also be set directly, in which case no trace listener is added.
        /// </summary>
        public static DirectoryInfo AppDirectory
        {
            get;
            set;
        }

        public static void SetAppFolder(string appName)
        {
            // Where there is no Windows folder (Linux, macOS), the root of the file system is used.
            string windowsPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            DirectoryInfo windows = new DirectoryInfo(windowsPath == "" ? Path.GetPathRoot(Path.GetTempPath()) : windowsPath);
            // The folder for appName is taken under the drive root, not under the Windows folder
            // itself; for example, C:\Windows gives the root C:\.
            AppDirectory = windows.Root.GetSubDirectory(appName);

            // The listener gets the full path that GetSubDirectory returns for "Logs" and the
            // entry assembly's simple name. Trace.Listeners is process-wide, so calling
            // SetAppFolder again adds a second listener.
            DiaryListener dl = new DiaryListener(AppDirectory.GetSubDirectory("Logs", Assembly.GetEntryAssembly().GetName().Name).FullName);

            Trace.Listeners.Add(dl);
        }

        /// <summary>
        /// Reads the whole file on every call. A missing file or element gives GetElementValue's
        /// default, such as "" for string and 0 for int.
        /// </summary>
        public static T GetSetting<T>(this DirectoryInfo dir, string filename, string name)
        {
            XElement xml = dir.Load<XElement>(filename);
            return xml.GetElementValue<T>(name);
        }

        /// <summary>
        /// Read, change, write: the file is loaded, or an empty Settings root is made, and the
        /// child named name is set through XElement.SetElementValue, which removes the element when
        /// value is null. The whole document is then saved back through Save's temporary file.
        /// </summary>
        public static void SetSetting<T>(this DirectoryInfo dir, string filename, string name, T value)
        {
            XElement xml = dir.Load<XElement>(filename);
            xml.SetElementValue(name, value);
            dir.Save(filename, xml);
        }

        public static T Load<T>(this DirectoryInfo dir, string filename)
        {
            FileInfo file = new FileInfo(Path.Combine(dir.FullName, filename));

            // XElement is handled by LINQ to XML rather than XmlSerializer, so settings files need
            // no matching class.
            if (typeof(T) == typeof(XElement))
            {
                // A missing file is not an error: XElement gives an empty Settings root, and any
                // other T gives a new instance from its parameterless constructor.
                if (file.Exists == false) return (T)(object)XElement.Parse("<Settings />");
                return (T)(object)XElement.Load(file.FullName);
            }
            else
            {
                if (file.Exists == false) return Activator.CreateInstance<T>();
                using (StreamReader sr = new StreamReader(file.FullName))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(T));
                    T o = (T)ser.Deserialize(sr);
                    // Deserialization that yields null also falls back to a new instance, so
                    // callers get an object rather than null.
                    if (o == null) o = Activator.CreateInstance<T>();
                    return o;
                }
            }
        }

        /// <summary>
        /// Writes to a temporary file first and only then replaces any existing file, so a failed
        /// write leaves the old file in place.
        /// </summary>
        public static void Save<T>(this DirectoryInfo dir, string filename, T o)
        {
            FileInfo file = new FileInfo(Path.Combine(dir.FullName, filename));
            // For "Settings.xml", the data first goes to "Settings.xml.tmp" in the same folder;
            // that file is overwritten if an earlier run left one behind.
            string temp = file.FullName + ".tmp";
                
            if (typeof(T) == typeof(XElement))
            {
                ((XElement)(object)o).Save(temp);
            }
            else
            {
                using (StreamWriter sw = new StreamWriter(temp))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(T));
                    ser.Serialize(sw, o);
                }
            }
            // File.Replace needs the destination to exist and File.Move needs it to be absent,
            // hence the branch. The null argument means no backup copy is kept.
            if (file.Exists)
                File.Replace(temp, file.FullName, null);
            else
                File.Move(temp, file.FullName);
        }

        public static DirectoryInfo ProfileDirectory
        {
            get
            {
                return AppDirectory.GetSubDirectory("Profile");
            }
        }
        public static DirectoryInfo ArchiveDirectory
        {
            get
            {
                // The subfolder name is "ArchiveDirectory", unlike the shorter names of its
                // siblings.
                return AppDirectory.GetSubDirectory("ArchiveDirectory");
            }
        }
        public static DirectoryInfo CultureDirectory
        {
            get
            {
                return AppDirectory.GetSubDirectory("Cultures");
            }
        }

        public static DirectoryInfo DbDirectory
        {
            get
            {
                return AppDirectory.GetSubDirectory("Database");
            }
        }
        
        public static DirectoryInfo LogsDirectory
        {
            get
            {
                return AppDirectory.GetSubDirectory("Logs");
            }
        }

        public static void SaveCultureMessages(this DirectoryInfo dir)
        {
            // Writes one file per entry in Culture.Cultures, holding the text returned by that
            // entry's Save.
            foreach (string code in System.Globalization.Culture.Cultures.Keys)
            {
                var cm = System.Globalization.Culture.Cultures[code];
                string s = cm.Save();
                // Spaces and parentheses become underscores, so "English (United States)" is
                // written as English__United_States_.txt.
                string temp = cm.Info.EnglishName.Replace(" ", "_").Replace("(", "_").Replace(")", "_");
                File.WriteAllText(new FileInfo(Path.Combine(dir.FullName, temp + ".txt")).FullName, s);
            }
        }

        public static void LoadCultures(this DirectoryInfo dir)
        {
            // Only these six cultures are loaded; files for any other culture in the folder are
            // ignored.
            string[] langs = new string[] { "en-CA", "en-US", "fr-CA", "zh-Hant", "zh-Hans", "ko-KR" };
            foreach (string lang in langs)
            {
                // Uses the same name mangling as SaveCultureMessages, so a file saved there is
                // found here.
                string temp = System.Globalization.CultureInfo.GetCultureInfo(lang).EnglishName.Replace(" ", "_").Replace("(", "_").Replace(")", "_");
                FileInfo file = new FileInfo(Path.Combine(dir.FullName, temp + ".txt"));
                // A culture without a file is still loaded, with an empty line array.
                if (file.Exists)
                    System.Globalization.Culture.Load(lang, File.ReadAllLines(file.FullName));
                else
                    System.Globalization.Culture.Load(lang, new string[] { });
            }
        }
    }
}
