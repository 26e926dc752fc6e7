/*
 * Shows a positive work order number padded to eight digits, so 42 becomes "00000042". Zero or a
 * negative number gives an empty string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class WorkOrderNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This cast throws for null or a non-int value.
            int number = (int)value;
            if (number <= 0)
                return "";
            return number.ToString("D8");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }
    }
}
