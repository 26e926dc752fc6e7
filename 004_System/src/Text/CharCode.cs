/*
 * Gives names to ASCII control characters used to frame messages and builds STX and ETX strings.
 * It also computes an XOR check character over a framed message, and turns a comma-separated list
 * of decimal or 0x-prefixed hex numbers into bytes.
 */
using System.Collections.Generic;

namespace System.Text
{
    public class CharCode
    {
        public static char SOH = (char)0x01;       // Ctrl-A	(Start of Header)
        public static char STX = (char)0x02;       // Ctrl-B	(Start of Text)
        public static char ETX = (char)0x03;       // Ctrl-C	(End of Text)//
        public static char EOT = (char)0x04;       // Ctrl-D	(End of Transmission)
        public static char ENQ = (char)0x05;       // Ctrl-E	(Enquiry)
        public static char ACK = (char)0x06;       // Ctrl-F	(Acknowledge)//
        public static char LF = (char)0x0A;       // Ctrl-J	(Line Feed)//
        public static char CR = (char)0x0D;       // Ctrl-M	(Carriage Return)//
        public static char DC1 = (char)0x11;       // Ctrl-Q	(Device Control 1)
        public static char DC2 = (char)0x12;       // Ctrl-R	(Device Control 2)
        public static char DC3 = (char)0x13;       // Ctrl-S	(Device Control 3)
        public static char DC4 = (char)0x14;       // Ctrl-T	(Device Control 4)
        public static char NAK = (char)0x15;       // Ctrl-U	(Negative Acknowledge)
        public static char FS = (char)0x1C;       // Ctrl-\	(File Separator)
        public static char GS = (char)0x1D;       // Ctrl-]	(Group Separator)
        public static char RS = (char)0x1E;       // Ctrl-^	(Record Separator)
        public static char ETB = (char)0x17;       // Ctrl-W	(End of Trans. Block)
        public static char CARET = '^';


        public static string StartText
        {
            get
            {
                return "" + STX;
            }
        }
        public static string EndText
        {
            get
            {
                return "" + ETX;
            }
        }

        /// <summary>
        /// XORs every character except STX, up to and including the first ETX; later characters are
        /// ignored. For STX 'A' 'B' ETX: 0x41 ^ 0x42 = 0x03, then ^ 0x03 gives 0x00.
        /// </summary>
        public static char CRC(string s)
        {
            char lrc = (char)0x00;
            foreach (char c in s)
            {
                if (c != STX)
                    lrc = (char)(lrc ^ c);
                if (c == CharCode.ETX)
                    break;
            }
            return lrc;
        }
        /// <summary>
        /// Same XOR for bytes, but it always starts at index 1, so the first byte is skipped
        /// whatever it holds. An array of length 0 or 1 gives 0.
        /// </summary>
        public static byte CRC(byte[] s)
        {
            byte lrc = (byte)0x00;
            for (int i = 1; i < s.Length; i++)
            {
                byte b = s[i];
                if (b != (byte)(int)STX)
                    lrc = (byte)(lrc ^ b);
                if (b == (byte)(int)ETX)
                    break;
            }
            return lrc;
        }

        // Format: "12, 0x13, A, 0xA"
        public static byte[] GetBytes(string s)
        {
            List<byte> bytes = new List<byte>();
            string[] hexes = s.Split(',');

            // Entries that fail to parse or exceed 255 are skipped silently. The 0x prefix matches
            // in any case. For example, "12, 0x13, A, 0xA" gives 12, 19, 10, with "A" dropped
            // because it has no prefix and is not decimal.
            foreach (string hex in hexes)
            {
                string temp = hex.Trim();

                if (temp.ToLower().StartsWith("0x"))
                {
                    temp = temp.Substring(2);

                    byte b = 0;
                    if (byte.TryParse(temp, System.Globalization.NumberStyles.HexNumber, null, out b) == false)
                        continue;

                    bytes.Add(b);
                }
                else
                {
                    byte b = 0;
                    if (byte.TryParse(temp, out b) == false)
                        continue;

                    bytes.Add(b);
                }
            }

            return bytes.ToArray();
        }
    }
}
