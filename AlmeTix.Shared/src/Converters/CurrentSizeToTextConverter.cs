using System;
using System.Globalization;
using AlmeTix.Shared.Models;
using Xamarin.Forms;

namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// Gives the name of the chosen size option, e.g. the wish list item's active option.
    /// </summary>
    public class CurrentSizeToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => (value as ItemInfoOption)?.Name;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
