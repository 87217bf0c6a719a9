using System;
using System.Globalization;
using AlmeTix.Shared.Plp;
using Xamarin.Forms;

namespace NorvaVio.Shared.Plp
{
    /// <summary>
    /// Colour of a tile's current price: the markdown colour for a branded markdown, the
    /// discounted colour for any other reduction, else the default text colour.
    /// </summary>
    public class CurrentPriceColorConverter : IValueConverter
    {
        public Color BrandedMarkdownColor { get; set; }

        public Color DiscountedColor { get; set; }

        public Color DefaultColor { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not PlpItemColor color)
            {
                return DefaultColor;
            }

            if (color.IsBrandedMarkdownItem)
            {
                return BrandedMarkdownColor;
            }

            return color.IsDiscountedItem || color.IsFurtherReductions ? DiscountedColor : DefaultColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
