/*
 * Formats a double distance for bindings through the translated "{0:F2} Miles" pattern, e.g. 3.456
 * gives "3.46". Any other value gives an empty string, and ConvertBack throws. The translation
 * provider is resolved from Ioc.Default when the converter is created.
 */
using System;
using System.Globalization;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers;
using Xamarin.Forms;

namespace AlmeTix.Shared.CollectInStore
{
    public class DistanceValueConverter : IValueConverter
    {
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is double dist)
            {
                return string.Format(_translationProvider.Translate("{0:F2} Miles"), dist);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
