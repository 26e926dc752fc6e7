/*
 * Checks that Crypto, Hash, Passwords and ProgramData give back what they were given or a fixed
 * expected value. It covers round trips of encrypted bytes and strings, keyed hashes and passwords
 * bound to a date or text. It also covers program data files written under a per-run folder, which
 * is deleted afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>J22: encryption, hashing, passwords and encrypted program data files.</summary>
    public class CryptoTests
    {
        /// <summary>
        /// About 5000 lines holding a non-ASCII letter, to catch loss in long or non-ASCII text.
        /// </summary>
        static readonly string Long = string.Concat(Enumerable.Range(0, 5000).Select(i => "line " + i + " é\n"));

        [Fact]
        public void EncryptedTextAndBytesComeBackUnchanged()
        {
            var data = Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray();
            var sealedData = Crypto.Encrypt(data);
            // Only the first 1000 bytes are compared, since the sealed form may be longer than the
            // input.
            Assert.NotEqual(data, sealedData.Take(1000));
            Assert.Equal(data, Crypto.Decrypt(sealedData));

            Assert.Equal(Long, Crypto.Decrypt(Crypto.Encrypt(Long)));
            // Empty text stays empty.
            Assert.Equal("", Crypto.Encrypt(""));
            var hex = Crypto.EncryptH("card 4111");
            // 32 upper-case hex digits encode 16 bytes.
            Assert.Matches("^[0-9A-F]{32}$", hex);
            Assert.Equal("card 4111", Crypto.DecryptH(hex));
            var withPassword = Crypto.EncryptString(Long, "pw");
            Assert.Equal(Long, Crypto.DecryptString(withPassword, "pw"));
            // A different password must give a different result.
            Assert.NotEqual(withPassword, Crypto.EncryptString(Long, "other"));
            Assert.Equal("https://x/y?a=1", Crypto.DecryptUrl(Crypto.EncryptUrl("https://x/y?a=1")));
        }

        [Fact]
        public void HashesAndPasswords()
        {
            Assert.Equal("mInSBhwKYLeQ64ah8nTPaF==", Hash.Value("secret", "salt", "pepper"));
            Assert.True(Hash.Verify("mInSBhwKYLeQ64ah8nTPaF==", "secret", "salt", "pepper"));
            // Hashing an empty value gives an empty string.
            Assert.Equal("", Hash.Value("", "salt"));
            Assert.Equal("ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=", Hash.HashSha256ToString("abc"));
            Assert.Matches("^[0-9]{6}$", Passwords.GetOneTimePassword("ticket 42"));
            // The super password holds for a calendar quarter.
            Assert.Equal(Passwords.GetSuperPassword(new DateTime(2025, 4, 1)), Passwords.GetSuperPassword(new DateTime(2025, 6, 30)));
            // One day later the quarter changes, and so does the password.
            Assert.NotEqual(Passwords.GetSuperPassword(new DateTime(2025, 6, 30)), Passwords.GetSuperPassword(new DateTime(2025, 7, 1)));
        }

        [Fact]
        public void ProgramDataFilesAreStoredEncrypted()
        {
            // A fresh name per run keeps these files apart from any other run's.
            var app = "evlalin-test-" + Guid.NewGuid().ToString("N");
            var data = new ProgramData(app);
            try
            {
                data.Encrypt("settings.dat", new XElement("Settings", new XElement("Server", "10.0.0.5")));
                // The server address must not appear as plain text in the stored file.
                Assert.DoesNotContain("10.0.0.5", File.ReadAllText(data.GetFile("settings.dat").FullName));
                Assert.Equal("10.0.0.5", (string)data.DecryptXml("settings.dat").Element("Server"));
                data.Encrypt("note.txt", Long);
                Assert.Equal(Long, data.DecryptText("note.txt"));
                Assert.Null(data.Decrypt("missing.dat"));
                // A missing file reads as null through Decrypt but as an empty element named
                // Settings through DecryptXml.
                Assert.Equal("Settings", data.DecryptXml("missing.dat").Name.LocalName);
            }
            finally
            {
                // GetFile gives a path inside the program's data folder, so that directory is
                // removed with everything in it.
                data.GetFile("x").Directory.Delete(true);
            }
        }
    }
}
