/*
 * Turns a non-empty name into a label prefix by adding a colon and a space, so "Office" becomes
 * "Office: ". Null, empty or non-string values give an empty string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class SoftwareNameConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string word = value as string;
            if (string.IsNullOrEmpty(word))
            {
                return "";
            }

            return word + ": ";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
