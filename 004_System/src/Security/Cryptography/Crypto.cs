/*
 * Provides symmetric encryption, hashing and short numeric code helpers. Crypto's static
 * constructor configures one shared Rijndael instance from the ASCII bytes of Key and a fixed IV.
 * The byte-array Encrypt and Decrypt use that instance, and the string overloads wrap them with
 * UTF-8 plus hex or base64. EncryptString and DecryptString build their own instance with a key
 * derived from a password but reuse the shared IV. Hash concatenates and hashes strings, and
 * Passwords folds such a hash into six digits, including a code that depends only on the calendar
 * quarter.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace System.Security.Cryptography
{
    public class Crypto
    {
        /// <summary>
        /// Read once by the static constructor, so assigning it later does not change the key
        /// Rijndael uses. Its 32 ASCII characters give a 256-bit key.
        /// </summary>
        public static string Key = "REPLACE_WITH_32_CHAR_SECRET_KEY!";

        public static RijndaelManaged Rijndael { get; set; }

        static Crypto()
        {
            Rijndael = new RijndaelManaged();
            Rijndael.Padding = PaddingMode.PKCS7;
            // The IV must be 16 bytes to match the default 128-bit block size.
            Rijndael.IV = Encoding.ASCII.GetBytes("REPLACE_IV_16CH!");
            Rijndael.Key = Encoding.ASCII.GetBytes(Key);
        }
        /// <summary>
        /// Encrypt a string into a string using Hex (like a Windows hash)
        /// </summary>
        public static string EncryptH(string text)
        {
            if (text == "")
                return "";
            var array = Encrypt(System.Text.UTF8Encoding.UTF8.GetBytes(text));
            // BitConverter writes pairs such as "0A-FF", so removing the dashes leaves two
            // uppercase hex digits per byte.
            var ret = BitConverter.ToString(array).Replace("-", "");
            return ret;
        }
        /// <summary>
        /// Decrypt a string encoded as Hex
        /// </summary>
        public static string DecryptH(string s)
        {
            if (s == "")
                return "";
            List<byte> bytes = new List<byte>();
            // Expects an even length; with an odd length the last Substring throws.
            for (int i = 0; i < s.Length; i += 2)
            {
                string digit = s.Substring(i, 2);
                bytes.Add((byte)Convert.ToInt32(digit, 16));
            }

            byte[] array = Decrypt(bytes.ToArray());
            // Trailing NUL characters are removed, including any that were part of the original
            // text.
            var str = Encoding.UTF8.GetString(array, 0, array.Length).TrimEnd('\0');
            return str;
        }
        /// <summary>
        /// Encrypt a string into a string 
        /// </summary>
        public static string Encrypt(string text)
        {
            // Only the empty string returns early; null reaches GetBytes, which throws.
            if (text == "")
                return "";
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>
        /// Encrypt a string into a string with a password
        /// </summary>
        public static string EncryptString(string text, string password)
        {

            RijndaelManaged myRijndael = new RijndaelManaged();
            myRijndael.IV = Crypto.Rijndael.IV;
            if (String.IsNullOrEmpty(password))
                password = "REPLACE_DEFAULT_PASSWORD";

            string key = string.Empty;
            // Repeats the password until it has at least 32 characters, then cuts it. A
            // 3-character password is repeated 11 times (33 characters) and truncated to 32, and
            // ASCII then yields exactly 32 bytes because each character becomes one byte.
            while (key.Length < 32)
                key += password;

            key = key.Substring(0, 32);

            myRijndael.Key = Encoding.ASCII.GetBytes(key);
            ICryptoTransform encryptor = myRijndael.CreateEncryptor(myRijndael.Key, myRijndael.IV);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);

            byte[] xXml = UTF8Encoding.UTF8.GetBytes(text);
            cs.Write(xXml, 0, xXml.Length);
            // FlushFinalBlock writes the final padded block; without it, the last block would be
            // missing from ms.
            cs.FlushFinalBlock();

            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>
        /// Decrypt a text using a password
        /// </summary>
        public static string DecryptString(string text, string password)
        {

            RijndaelManaged myRijndael = new RijndaelManaged();
            myRijndael.IV = Crypto.Rijndael.IV;
            if (String.IsNullOrEmpty(password))
                password = "REPLACE_DEFAULT_PASSWORD";

            string key = string.Empty;
            while (key.Length < 32)
                key += password;

            key = key.Substring(0, 32);

            myRijndael.Key = Encoding.ASCII.GetBytes(key);
            ICryptoTransform decryptor = myRijndael.CreateDecryptor(myRijndael.Key, myRijndael.IV);

            var xXml = Convert.FromBase64String(text);
            MemoryStream ms = new MemoryStream(xXml);
            CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);

            // The ciphertext is at least as long as the plaintext, so the buffer is large enough.
            // Bytes that are not filled stay zero and are removed by the TrimEnd below.
            byte[] binaryData = new byte[xXml.Length];
            cs.ReadAtLeast(binaryData, binaryData.Length, false);

            return Encoding.UTF8.GetString(binaryData).TrimEnd('\0');
        }

        /// <summary>
        /// Decrypt a string after decoding from base64.
        /// </summary>
        public static string Decrypt(string s)
        {
            // Unlike the string Encrypt, this method also treats null as empty.
            if (string.IsNullOrEmpty(s))
                return "";
            byte[] array = Crypto.Decrypt(System.Convert.FromBase64String(s));
            string str = Encoding.UTF8.GetString(array, 0, array.Length);
            str = str.TrimEnd('\0');
            return str;
        }

        /// <summary>
        /// Encrypt a byte array.
        /// </summary>
        public static byte[] Encrypt(byte[] data)
        {
            // A new transform is created per call, so only the key and IV are shared between
            // calls.
            ICryptoTransform transform = Rijndael.CreateEncryptor(Rijndael.Key, Rijndael.IV);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);

            cs.Write(data, 0, data.Length);
            cs.FlushFinalBlock();

            return ms.ToArray();
        }

        /// <summary>
        /// Decrypt a byte array.
        /// </summary>
        public static byte[] Decrypt(byte[] data)
        {
            ICryptoTransform transform = Rijndael.CreateDecryptor(Rijndael.Key, Rijndael.IV);


            MemoryStream ms = new MemoryStream(data);
            CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Read);

            byte[] ret = new byte[data.Length];
            // ReadAtLeast returns how many plaintext bytes were actually produced after the
            // padding is removed, and the array is shrunk to that count.
            Array.Resize(ref ret, cs.ReadAtLeast(ret, ret.Length, false));

            return ret;
        }

        public static string EncryptUrl(string url)
        {
            // No key is involved; this is an encoding only. ASCII bytes become base64, the padding
            // is dropped, and '+' and '/' are replaced so the result fits in a URL, e.g. "ab"
            // gives "YWI=" and then "YWI".
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(url))
              .TrimEnd('=')
              .Replace('+', '-')
              .Replace('/', '_');
        }

        public static string DecryptUrl(string encryptedUrl)
        {
            string incoming = encryptedUrl.Replace('_', '/').Replace('-', '+');
            // Restores the padding from the length: "YWI" has length 3, so one "=" is added. A
            // remainder of 0 needs no padding.
            switch (encryptedUrl.Length % 4)
            {
                case 2: incoming += "=="; break;
                case 3: incoming += "="; break;
            }
            byte[] bytes = Convert.FromBase64String(incoming);
            encryptedUrl = Encoding.ASCII.GetString(bytes);
            return encryptedUrl;
        }
    }

    public class Hash
    {
        /// <summary>
        /// Create a MD5 hash with salt.
        /// </summary>
        public static string Value(string password, string salt, params string[] salts)
        {
            // An empty password returns an empty string whatever the salts are.
            if (password == String.Empty)
                return String.Empty;

            string value = password;
            value += salt;

            foreach (var add in salts)
                value += add;

            var csp = new MD5CryptoServiceProvider();
            // Hashes the UTF-16 little-endian bytes of the concatenated string. The 16-byte MD5
            // digest becomes 24 base64 characters.
            var hash = Convert.ToBase64String(csp.ComputeHash(Encoding.Unicode.GetBytes(value)));

            return hash;
        }

        public static byte[] HashSha256(string text)
        {
            var sha = new SHA256Managed();
            return sha.ComputeHash(UTF8Encoding.UTF8.GetBytes(text));
        }

        public static string HashSha256ToString(string text)
        {
            // The 32-byte digest becomes 44 base64 characters.
            return Convert.ToBase64String(HashSha256(text));
        }

        public static bool Verify(string value, string password, string salt, params string[] salts)
        {
            var check = Value(password, salt, salts);
            return value == check;
        }
    }

    public class Passwords
    {
        public static string GetOneTimePassword(string s)
        {
            return Calculate(Hash.Value(s, ""));
        }

        public static string GetSuperPassword(DateTime dateTime)
        {
            // Every date within the same quarter yields the same code, because only the quarter's
            // first day is hashed.
            return Calculate(Hash.Value(GetFirstDateOfPeriod(dateTime).ToString("yyyyMMdd"), ""));
        }

        public static string Calculate(string text)
        {
            // Six slots, each starting as the character '0' (value 48).
            var output = new char[2 * 3];
            for (int i = 0; i < output.Length; i++)
                output[i] = '0';

            for (int i = 0; i < text.Length; i++)
            {
                // Character i is XORed into slot i % 6, so a 24-character hash puts four
                // characters into each slot.
                var position = i % output.Length;
                var newChar = (char)(output[position] ^ text[i]);
                output[position] = newChar;
            }

            for (int i = 0; i < output.Length; i++)
            {
                // Each slot is reduced mod 10 and shifted to an ASCII digit. For the text "1",
                // slot 0 becomes 48 ^ 49 = 1 and the untouched slots stay 48, giving "188888".
                var newChar = (char)(output[i] % 10);
                output[i] = (char)(newChar + 48);
            }
            return new String(output);
        }

        static DateTime GetFirstDateOfPeriod(DateTime dateTime)
        {
            int month;
            // Maps any month to the first month of its quarter; months 10 to 12 fall to the
            // default.
            switch (dateTime.Month)
            {
                case 1:
                case 2:
                case 3:
                    month = 1;
                    break;
                case 4:
                case 5:
                case 6:
                    month = 4;
                    break;
                case 7:
                case 8:
                case 9:
                    month = 7;
                    break;
                default:
                    month = 10;
                    break;
            }
            return new DateTime(dateTime.Year, month, 1);
        }

        /// <summary>
        /// Recomputed from today's date on each read, so the value changes when a new quarter
        /// begins.
        /// </summary>
        public static string SuperPassword { get { return GetSuperPassword(DateTime.Today); } }
    }
}
