using System;
using System.Globalization;
using Xamarin.Forms;

namespace NorvaVio.Shared.Plp
{
    /// <summary>
    /// Moves a tile's title below the was price line when the tile has a was price.
    /// </summary>
    public class MarginForTitleConverter : IValueConverter
    {
        public Thickness WasPriceMargin { get; set; } = new Thickness(0, 18, 0, 0);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string wasPrice && !string.IsNullOrEmpty(wasPrice) ? WasPriceMargin : new Thickness(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
