/*
 * Maps a work-order line's progress status name to a background colour. It compares the bound
 * string with the names of the WorkOrderLineProgressStatus members Completed, Arrived, Driving and
 * Assigned, and any other value, including null, gets a fallback colour.
 */
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class ProgressStatusBackgroundConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string type = value as string;
            // The comparison is ordinal and case-sensitive, so "completed" in lower case gets the
            // fallback colour.
            if (type == WorkOrderLineProgressStatus.Completed.ToString())
            {
                return Color.FromHex("#FF8C00");
            }
            else if (type == WorkOrderLineProgressStatus.Arrived.ToString())
            {
                return Color.FromHex("#43A047");
            }
            else if (type == WorkOrderLineProgressStatus.Driving.ToString())
            {
                return Color.FromHex("F06292");
            }
            else if (type == WorkOrderLineProgressStatus.Assigned.ToString())
            {
                return Color.FromHex("#9E9E9E");
            }
            else
            {
                return Color.FromHex("#BDBDBD");
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
