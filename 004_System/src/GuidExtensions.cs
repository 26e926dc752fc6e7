namespace System
{
    public static class GuidExtensions
    {
        /// <summary>
        /// Returns a string in the format of a guid with no dashes
        /// </summary>
        public static string Format(this Guid id)
        {
            // Yields 32 uppercase hex characters.
            return id.ToString().Replace("-", string.Empty).ToUpper();
        }

        /// <summary>
        /// Keeps only the decimal digits of the GUID text, so the length varies with the GUID.
        /// </summary>
        public static string FormatDigit(this Guid id)
        {
            var retVal = string.Empty;
            var s = id.ToString();
            foreach (var c in s)
            {
                if (Char.IsDigit(c))
                    retVal += c;
            }
            return retVal;
        }
    }
}
