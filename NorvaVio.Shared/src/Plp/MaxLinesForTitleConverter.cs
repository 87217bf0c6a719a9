using System;
using System.Globalization;
using AlmeTix.Shared.Plp;
using Xamarin.Forms;

namespace NorvaVio.Shared.Plp
{
    /// <summary>
    /// A tile's title shares its row with the was price: one line when a was price shows, two
    /// otherwise.
    /// </summary>
    public class MaxLinesForTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty((value as PlpItemColor)?.WasPrice) ? 2 : 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
