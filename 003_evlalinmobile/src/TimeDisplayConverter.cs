/*
 * Formats a nullable date and time with ToDisplayWithTime, converting it to local time first when
 * the parameter is "utc".
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class TimeDisplayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a DateTime becomes a null DateTime? and is passed to
            // ToDisplayWithTime as null.
            DateTime? time = value as DateTime?;
            if (parameter is string param && param == "utc" && time.HasValue)
            {
                time = time.Value.ToLocalTime();
            }
            return time.ToDisplayWithTime();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
