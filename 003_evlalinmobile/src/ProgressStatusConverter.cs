/*
 * Turns a progress status name into a two-letter code (CO, AR, DI or AS) by matching it against
 * the names of the WorkOrderLineProgressStatus members. Anything else becomes EN.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class ProgressStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string type = value as string;
            if(type==WorkOrderLineProgressStatus.Completed.ToString())
            {
                return "CO";
            }
            else if (type == WorkOrderLineProgressStatus.Arrived.ToString())
            {
                return "AR";
            }
            else if (type == WorkOrderLineProgressStatus.Driving.ToString())
            {
                return "DI";
            }
            else if (type == WorkOrderLineProgressStatus.Assigned.ToString())
            {
                return "AS";
            }
            else
            {
                // Null and non-string values also land here, because the as-cast gives null.
                return "EN";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
