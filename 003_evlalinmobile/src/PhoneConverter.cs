/*
 * Formats a phone number string with System.Phone.FormatPhone. Null, empty or non-string values
 * show as an empty string, and converting back always yields an empty string.
 */
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class PhoneConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            string phoneNumber = value as string;
            if (string.IsNullOrEmpty(phoneNumber))
                return "";
            return System.Phone.FormatPhone(phoneNumber);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
