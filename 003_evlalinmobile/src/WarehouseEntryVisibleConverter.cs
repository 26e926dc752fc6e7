/*
 * Returns true, making the bound entry visible, only for the exact case-sensitive string
 * "Consume". Any other string, null or non-string input gives false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class WarehouseEntryVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string remarkType = value as string;
            if(!string.IsNullOrEmpty(remarkType))
            {
                if(remarkType == "Consume")
                {
                    return true;
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
