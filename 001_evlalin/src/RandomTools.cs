using System;
using System.Security.Cryptography;

namespace evlalin
{
    /// <summary>
    /// Random values for keys and names.
    /// </summary>
    public static class RandomTools
    {
        /// <summary>
        /// Letters and digits that cannot be mistaken for one another (no 0/O, 1/l/I).
        /// </summary>
        private const string NICE_CHARACTERS = "abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>
        /// Gets a random string of <paramref name="length"/> easily read letters and digits.
        /// </summary>
        public static string GetNiceString(int length)
        {
            if (length < 0) throw new ArgumentOutOfRangeException(nameof(length));
            var chars = new char[length];
            for (var i = 0; i < length; i++)
                chars[i] = NICE_CHARACTERS[RandomNumberGenerator.GetInt32(NICE_CHARACTERS.Length)];
            return new string(chars);
        }
    }
}
