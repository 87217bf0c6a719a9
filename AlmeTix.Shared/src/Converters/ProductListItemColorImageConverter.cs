using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.ViewModels.ProductList;
using Xamarin.Forms;

namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// A product's colours (PLP item colours) to their swatch image URLs, for the colour chips
    /// and swatches under a product.
    /// </summary>
    public class ProductListItemColorImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value switch
        {
            IEnumerable<ProductListItemColor> colors => colors.Select(c => c.ImageUrl).ToList(),
            IEnumerable<PlpItemColor> colors => colors.Select(c => c.ImageUrl).ToList(),
            _ => Array.Empty<string>(),
        };

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
