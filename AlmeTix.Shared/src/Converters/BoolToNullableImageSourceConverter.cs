using System;
using System.Globalization;
using Xamarin.Forms;

namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// True gives the image named by the converter parameter; anything else gives no image.
    /// </summary>
    public class BoolToNullableImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is true && parameter is string image ? ImageSource.FromFile(image) : null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
