using System.Collections.Generic;
using System.Numerics;

namespace System.IntegralEncoding
{
    /// <summary>
    /// Bytes as printable ASCII ('!'..'~'): the bytes read as one big-endian number written in
    /// radix 94, each leading zero byte kept as a leading '!'; null is written as "".
    /// </summary>
    public static class Base94
    {
        const int Radix = 94;
        const char Zero = '!';

        public static string Encode(byte[] data)
        {
            if (data == null) return "";
            int zeros = 0;
            while (zeros < data.Length && data[zeros] == 0) zeros++;
            var value = new BigInteger(data, isUnsigned: true, isBigEndian: true);
            var digits = new List<char>();
            while (value > 0)
            {
                digits.Add((char)(Zero + (int)(value % Radix)));
                value /= Radix;
            }
            digits.AddRange(new string(Zero, zeros));
            digits.Reverse();
            return new string(digits.ToArray());
        }

        /// <summary>
        /// Throws ArgumentException on a character outside '!'..'~'.
        /// </summary>
        public static byte[] Decode(string text)
        {
            int zeros = 0;
            while (zeros < text.Length && text[zeros] == Zero) zeros++;
            BigInteger value = 0;
            for (int i = zeros; i < text.Length; i++)
            {
                int digit = text[i] - Zero;
                if (digit < 0 || digit >= Radix)
                    throw new ArgumentException($"Invalid Base94 character '{text[i]}'.", nameof(text));
                value = value * Radix + digit;
            }
            var bytes = value.IsZero ? new byte[0] : value.ToByteArray(isUnsigned: true, isBigEndian: true);
            var result = new byte[zeros + bytes.Length];
            Array.Copy(bytes, 0, result, zeros, bytes.Length);
            return result;
        }
    }
}
