/*
 * Picks a colour for a work order status by comparing the bound string with the names of the
 * WorkOrderStatus members Assigned, Pending, Closed and Canceled. Other statuses, null and
 * non-string values are shown in black.
 */
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class WorkOrderStatusColorConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string type = value as string;
            // The comparisons are ordinal and case-sensitive, so only the exact member name
            // matches.
            if (type == WorkOrderStatus.Assigned.ToString())
            {
                return Color.FromHex("#FF8C00");
            }
            
            if (type == WorkOrderStatus.Pending.ToString())
            {
                return Color.FromHex("#795548");
            }

            if (type == WorkOrderStatus.Closed.ToString())
            {
                return Color.FromHex("#43A047");
            }

            if (type == WorkOrderStatus.Canceled.ToString())
            {
                return Color.FromHex("#F44336");
            }
            return Color.Black;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
