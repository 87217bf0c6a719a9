using System;
using System.Globalization;
using AlmeTix.Shared.Plp;
using Xamarin.Forms;

namespace NorvaVio.Shared.Plp
{
    /// <summary>
    /// Corner banner over a reduced tile's image, one for each kind of reduction; a branded
    /// markdown wins over further reductions, which win over a plain sale. Full price has none.
    /// </summary>
    public class DiscountBannerImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not PlpItemColor color)
            {
                return null;
            }

            if (color.IsBrandedMarkdownItem)
            {
                return ImageSource.FromFile("plp_discount_banner_branded_markdown");
            }

            if (color.IsFurtherReductions)
            {
                return ImageSource.FromFile("plp_discount_banner_further_reductions");
            }

            return color.IsDiscountedItem ? ImageSource.FromFile("plp_discount_banner_sale") : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
