using Xamarin.Forms;

namespace evlalin.mobile
{
    /// <summary>
    /// Green marks any applicability above OutOfScope; null, OutOfScope and anything below it show red.
    /// </summary>
    public class ContractScopeColorConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value == null)
                return Color.Red;
            // The cast assumes the bound value is a ContractScopeApplicability; another boxed type
            // throws here.
            if((ContractScopeApplicability)value > ContractScopeApplicability.OutOfScope)
                return Color.Green;
            else
                return Color.Red;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
