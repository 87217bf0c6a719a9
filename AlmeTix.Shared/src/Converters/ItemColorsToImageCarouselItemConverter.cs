using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Plp;
using Xamarin.Forms;

namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// A product list tile's colours as carousel pages, one per colour; a tap or long press on a
    /// page passes its PlpItemColor on.
    /// </summary>
    public class ItemColorsToImageCarouselItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as IEnumerable<PlpItemColor>)?
                .Select(color => new ImageCarouselItem(color.ImageUrl, null, color.AccessibilityLabel,
                    "SearchResultsCollViewCellImage", color, color))
                .ToList();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
