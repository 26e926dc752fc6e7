/*
 * Returns true, making the bound entry visible, when the work text contains "ncr" in any letter
 * case, as in "NCR-12". Null, empty or non-string input gives false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class WeekTotalEntryVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string work = value as string;
            if (!string.IsNullOrEmpty(work))
            {
                // ToLower uses the current culture before the search.
                if(work.ToLower().Contains("ncr"))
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
