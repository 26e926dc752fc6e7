/*
 * Turns a ContractType value, or a string naming one, into a short code for display. Anything it
 * cannot map is passed through unchanged, and converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class ContractTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ContractType contractType;
            if (value is ContractType)
            {
                var type = (ContractType)value;
                contractType = type;
            }
            else
            {
                var type = value as string;
                // Null, a value that is neither a ContractType nor a string, and a string that
                // does not parse as a ContractType name are all returned as they came in.
                if (type == null || !Enum.TryParse<ContractType>(type, out contractType))
                    return value;
            }

            // A ContractType member with no case below falls through and returns the original
            // value.
            switch (contractType)
            {
                case ContractType.Hardware: return "HARD";
                case ContractType.Software: return "SOFT";
                case ContractType.HardwareSoftware: return "H/S";
                case ContractType.HardwareWarranty: return "HWARR";
                case ContractType.SoftwareWarranty: return "SWARR";
                case ContractType.TimeMaterial: return "T&M";
                case ContractType.Warranty: return "WARR";
            }

            return value;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
