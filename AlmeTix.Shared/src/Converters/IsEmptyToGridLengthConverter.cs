using System;
using System.Globalization;
using Xamarin.Forms;

namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// A null or empty text gives the TrueValue length, any other the FalseValue length; both are
    /// written as in XAML ("0", "60", "Auto", "*").
    /// </summary>
    public class IsEmptyToGridLengthConverter : IValueConverter
    {
        private static readonly GridLengthTypeConverter LengthConverter = new GridLengthTypeConverter();

        public string TrueValue { get; set; }

        public string FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => LengthConverter.ConvertFromInvariantString(string.IsNullOrEmpty(value as string) ? TrueValue : FalseValue);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
