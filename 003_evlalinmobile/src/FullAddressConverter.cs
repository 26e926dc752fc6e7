/*
 * Builds a one-line address from the street, city and abbreviated province of a vWorkTaskInfo or
 * vWorkTaskDetail.
 */
using System;

namespace evlalin.mobile
{
    public class FullAddressConverter:Xamarin.Forms.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string address = "";
            string city = "";
            string provnce = "";
            string postalCode = "";
            if (value is vWorkTaskInfo)
            {
                var v = value as vWorkTaskInfo;
                address = v.Address;
                city = v.City;
                provnce = v.Province;
                postalCode = v.Postal;
            }
            else if (value is vWorkTaskDetail)
            {
                var v = value as vWorkTaskDetail;
                address = v.Address;
                city = v.City;
                provnce = v.Province;
                postalCode = v.Postal;
            }
            // provnce is both the input and the out target, so the province shown is whatever the
            // call writes to its out value.
            PlaceNames.TryConvertAnySubNationalNameToAbbreviation(provnce, out provnce);

            // A value of neither type leaves every part empty, so the result is two spaces.
            return $"{address} {city} {provnce}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
