/*
 * Picks a remark's background colour from two bound values: the remark type string and whether the
 * current user added the remark. The author flag takes priority over the type.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class RemarkColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Fewer than two values, or a null in either slot, gives the default colour that the
            // final else also uses.
            if (values.Length < 2 || values[0] is null || values[1] is null)
                return Color.FromHex("#ECEFF1");

            string remarkType = (string)values[0];
            // values[0] must be a string and values[1] a bool, otherwise these casts throw.
            var isAddedByMe = (bool)values[1];

            if (isAddedByMe)
                return Color.FromHex("#FFCC80");
            else
            {
                if (remarkType == WorkOrderRemarkType.Internal)
                    return Color.FromHex("#FFC0CB");
                else if(remarkType == WorkOrderRemarkType.Parts)
                    return Color.FromHex("#E6EE9C");
                else
                    return Color.FromHex("#ECEFF1");
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
