/*
 * Shows a province name as its abbreviation through PlaceNames, and turns an abbreviation back
 * into the full name. Null or empty input gives an empty string in both directions.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class ProvinceShortNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string province = value as string;
            if(string.IsNullOrEmpty(province))
            {
                return "";
            }

            string returnValue = "";
            if(!PlaceNames.TryConvertAnySubNationalNameToAbbreviation(province, out returnValue))
            {
                // A name the lookup does not recognise is shown as typed rather than blank.
                returnValue = province;
            }

            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string abbrProvince = value as string;
            if (string.IsNullOrEmpty(abbrProvince))
            {
                return "";
            }

            string returnValue;
            // The lookup's result is ignored, so its out value is returned even when no name was
            // found.
            PlaceNames.TryConvertAnySubNationalAbbreviationToName(abbrProvince, out returnValue);
            return returnValue;
        }
    }
}
