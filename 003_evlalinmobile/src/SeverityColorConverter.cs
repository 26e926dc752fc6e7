/*
 * Colours a severity number: 1 and 2 each get their own colour, and every other number is black.
 */
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class SeverityColorConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed int; null or any other type makes this cast throw.
            int type = (int)value;
            if (type == 1)
            {
                return Color.FromHex("#F44336");
            }
            else if (type == 2)
            {
                return Color.FromHex("#FFAB00");
            }
            return Color.Black;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
