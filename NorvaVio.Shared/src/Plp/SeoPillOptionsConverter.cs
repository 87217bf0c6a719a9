/*
 * Converts any enumerable of options into a new list that starts with a null entry, which
 * SeoPillDataTemplateSelector renders with its header template, followed by every option in its
 * original order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace NorvaVio.Shared.Plp
{
    /// <summary>
    /// Преобразовывает коллекции Посадочных SeoPillTileOption в коллекцию для отображения
    /// </summary>
    public class SeoPillOptionsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Input that is null or not enumerable yields null rather than a list holding only the
            // header.
            if (!(value is IEnumerable options))
                return null;
            
            var result = new List<object>() { null };
            result.AddRange(options.Cast<object>());
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
