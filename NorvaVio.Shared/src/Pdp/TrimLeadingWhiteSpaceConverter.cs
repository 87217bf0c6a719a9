using System;
using System.Globalization;
using Xamarin.Forms;

namespace NorvaVio.Shared.Pdp
{
    /// <summary>
    /// Drops the white space a text starts with, e.g. "  UK 10" reads "UK 10"; other values pass
    /// through unchanged.
    /// </summary>
    public class TrimLeadingWhiteSpaceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string text ? text.TrimStart() : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
