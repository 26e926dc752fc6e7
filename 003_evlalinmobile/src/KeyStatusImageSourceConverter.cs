/*
 * Picks a 24-unit icon glyph and colour from a vKeyAudit record's start time, end time and
 * storage. No record, or no start time, gives black. A start without an end gives red. Both times
 * set gives green, with a glyph that depends on the storage.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class KeyStatusImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var keyStatus = value as vKeyAudit;
            var icon = new MdiImageSource() { Size = 24.0d };

            if (keyStatus is null)
            {
                // assign icon
                icon.Glyph = "\uDB83\uDE5F";
                icon.Color = Color.Black;
            }
            else
            {
                if (keyStatus.StartTime.HasValue && !keyStatus.EndTime.HasValue)
                {
                    icon.Glyph = "\uDB82\uDFE4";
                    icon.Color = Color.Red;
                }
                else if (keyStatus.StartTime.HasValue && keyStatus.EndTime.HasValue)
                {
                    // Storage is compared with the name text of KeyStorage.Warehouse, so any other
                    // storage text, including null, gets the second glyph.
                    if (keyStatus.Storage == KeyStorage.Warehouse.ToString())
                        icon.Glyph = "\uDB80\uDEDC";
                    else
                        icon.Glyph = "\uDB82\uDE6A";
                    icon.Color = Color.Green;
                }
                else
                {
                    icon.Glyph = "\uDB83\uDE5F";
                    icon.Color = Color.Black;
                }
            }

            return icon;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing tells the binding to leave the source property untouched.
            return Binding.DoNothing;
        }
    }
}
