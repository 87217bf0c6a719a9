using System;
using System.Globalization;
using Xamarin.Forms;

namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// For a letter of the A-Z selector: nothing when it is available (true), UnavailableMessage
    /// when no entry starts with it, so a screen reader says so.
    /// </summary>
    public class SelectableLetterIsAvailableConverter : IValueConverter
    {
        public string UnavailableMessage { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is true ? string.Empty : UnavailableMessage;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
