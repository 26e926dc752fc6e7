/*
 * Keeps files in a folder named after the application under the machine-wide application data
 * folder, which the constructor creates if it is absent, and passes their contents through Crypto.
 * The string and XElement overloads of Encrypt convert to bytes (UTF-8 text and unformatted XML)
 * and end in the byte overload. Decrypt, DecryptText and DecryptXml read back in the reverse
 * order.
 */
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using System.IO;
using System;

namespace System
{
    public class ProgramData
    {
        private DirectoryInfo AppDirectory
        {
            get;
            set;
        }

        public ProgramData(string appName)
        {
            string path = Path.Combine(new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)).FullName, appName);

            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Exists == false)
                dir.Create();
            AppDirectory = dir;
        }

        public FileInfo GetFile(string filename)
        {
            return new FileInfo(Path.Combine(AppDirectory.FullName, filename));
        }

        public void Encrypt(string filename, byte[] data)
        {
            byte[] encoded = Crypto.Encrypt(data);
            FileInfo file = GetFile(filename);
            if (file.Exists)
                file.Delete();
            File.WriteAllBytes(file.FullName, encoded);
        }
        public void Encrypt(string filename, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            this.Encrypt(filename, bytes);
        }
        public void Encrypt(string filename, XElement xml)
        {
            string s = xml.ToString(SaveOptions.DisableFormatting);
            this.Encrypt(filename, s);
        }

        public byte[] Decrypt(string filename)
        {
            FileInfo file = GetFile(filename);
            // A missing file gives null, which DecryptText turns into "" and DecryptXml into an
            // empty Settings element.
            if (file.Exists == false)
                return null;

            byte[] data = File.ReadAllBytes(file.FullName);
            return Crypto.Decrypt(data);
        }
        public string DecryptText(string filename)
        {
            byte[] bytes = this.Decrypt(filename);
            if (bytes == null)
                return "";
            // Trailing NUL characters are cut off, so a text made only of NULs ends up as "", just
            // as a missing file does.
            return Encoding.UTF8.GetString(bytes).TrimEnd('\0');
        }

        public XElement DecryptXml(string filename)
        {
            string s = DecryptText(filename);
            if (s == "")
                return new XElement("Settings");
            return XElement.Parse(s);
        }
    }
}
