namespace System
{
    public static class Postal
    {
        /// <summary>
        /// An empty string counts as all numeric.
        /// </summary>
        private static bool IsAllNumber(string s)
        {
            if (s == null)
                return false;
            foreach (var c in s)
            {
                if (!Char.IsNumber(c))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// All-numeric 9 characters get a dash after 5 (123456789 becomes 12345-6789); non-numeric
        /// 6 characters get a space after 3.
        /// </summary>
        public static string FormatPostal(this string s)
        {
            if (s == null)
                return string.Empty;

            if (IsAllNumber(s))
            {
                // USA
                if (s.Length == 9)
                    s = s.Insert(5, "-");
            }
            else
            {
                // Canada
                if (s.Length == 6)
                    s = s.Insert(3, " ");
            }
            return s.ToUpper();
        }


        /// <summary>
        /// Strips out all non-alphanumerical characters from a postal code.
        /// </summary>
        /// <remarks>
        /// This works with USA zip codes and Canada postal codes
        /// </remarks>
        /// <param name="s">Raw Postal Code</param>
        /// <returns>Postal Code and zip Code format</returns>
        public static string ToPostal(this string s)       
        {
            if (string.IsNullOrEmpty(s))
            {
                return "";
            }

            var retVal = new Text.StringBuilder();
            foreach (var c in s)
            {
                if (Char.IsLetterOrDigit(c))
                {
                    retVal.Append(c);
                }
            }

            return retVal.ToString().ToUpper();
        }
    }
}
