using System;
using System.Globalization;
using Xamarin.Forms;

namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// Cuts a text longer than the parameter's number of characters and ends it with "...";
    /// ("Long sleeve shirts", 9) gives "Long slee...". No number: the text stays whole.
    /// </summary>
    public class TruncateTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (text is null || !int.TryParse(parameter?.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var maxLength) || text.Length <= maxLength)
                return text;
            return text.Substring(0, maxLength).TrimEnd() + "...";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
