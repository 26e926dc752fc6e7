/*
 * Turns an enum value into display text, using its Description attribute when present and
 * otherwise the member name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class EnumHelper
    {
        //https://stackoverflow.com/questions/1415140/can-i-add-xmldoc-comments-to-enum-values-in-c-sharp
        public static string GetDescription(Enum @enum)
        {
            if (@enum == null)
                return null;

            string description = @enum.ToString();

            try
            {
                // A combined flags value or an undefined number has no matching field, so GetField
                // returns null, the call throws, and the catch keeps the ToString text.
                DescriptionAttribute[] attributes = (DescriptionAttribute[])@enum.GetType().GetField(@enum.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes.Length > 0)
                    description = attributes[0].Description;
            }
            catch { }

            return description;
        }
    }
}
