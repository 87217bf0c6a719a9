using System;
using System.Globalization;
using Xamarin.Forms;

namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// A rating as the product data gives it (text such as "4.5", or a number) to the decimal a
    /// RatingView shows; anything else gives no rating.
    /// </summary>
    public class RatingViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value switch
        {
            decimal rating => rating,
            double rating => (decimal)rating,
            string text when decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var rating) => rating,
            _ => null,
        };

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
