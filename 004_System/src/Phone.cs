namespace System
{
    public static class Phone
    {
        /// <summary>
        /// Expects digits only: 7 gives 555-1234, 10 gives (555) 555-1234, 11 gives 1(555)555-1234;
        /// other lengths are returned unchanged.
        /// </summary>
        public static string FormatPhone(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            switch (value.Length)
            {
                case 7:
                    return value.Insert(3, "-");

                case 10:
                    // Inserts run from right to left so earlier positions are not shifted by later
                    // inserts.
                    return value.Insert(6, "-").Insert(3, ") ").Insert(0, "(");

                case 11:
                    return value.Insert(7, "-").Insert(4, ")").Insert(1, "(");

                default:
                    return value;
            }
        }


        /// <summary>
        /// Strips out all non digits from a phone number.
        /// </summary>
        /// <remarks>
        /// This works with US phone numbers, others untested.
        /// </remarks>
        /// <param name="phoneNumber">Raw phone number</param>
        /// <returns>Formatted String</returns>
        public static string ToPhone(this string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return "";
            }

            var retVal = new Text.StringBuilder();
            foreach (var c in phoneNumber)
            {
                // IsNumber also accepts non-ASCII numeric characters, not only 0-9.
                if (Char.IsNumber(c))
                {
                    retVal.Append(c);
                }
            }

            return retVal.ToString();
        }
    }
}
