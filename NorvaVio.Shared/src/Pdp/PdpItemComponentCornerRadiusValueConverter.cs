using System;
using System.Globalization;
using Xamarin.Forms;

namespace NorvaVio.Shared.Pdp
{
    /// <summary>
    /// Corner radius of a product page box: square for a premium brand, the brand's default
    /// rounding otherwise.
    /// </summary>
    public class PdpItemComponentCornerRadiusValueConverter : IValueConverter
    {
        public double DefaultCornerRadius { get; set; }

        public double PremiumBrandCornerRadius { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is true ? PremiumBrandCornerRadius : DefaultCornerRadius;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
