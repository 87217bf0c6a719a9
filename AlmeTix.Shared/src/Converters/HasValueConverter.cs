using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// True for a non-empty text, a non-empty list or any other non-null value.
    /// </summary>
    public class HasValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value switch
        {
            null => false,
            string text => !string.IsNullOrWhiteSpace(text),
            IEnumerable items => items.GetEnumerator().MoveNext(),
            _ => true,
        };

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
