/*
 * Builds one tile option's display text: the pill title, wrapped in asterisks unless the converter
 * parameter asks for accessible mode, plus a space and the search title when one is set.
 */
using System;
using System.Globalization;
using AlmeTix.Shared.SeoPills;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace NorvaVio.Shared.Plp
{
    /// <summary>
    /// Преобразовывает Посадочную SeoPillTileOption в строку для отображения
    /// </summary>
    public class SeoPillTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is SeoPillTileOption option))
                return null;

            // Only the exact, case-sensitive string "accessible" drops the asterisks; any other
            // parameter, or none, keeps them.
            var isAccessibleMode = parameter is string accessible && accessible.Equals("accessible");
            var result = isAccessibleMode ? option.Pill.Title : $"*{option.Pill.Title}*";
            
            // Example: pill title Shoes with search title red gives "*Shoes* red".
            if (option.SearchTitle != null)
                result += $" {option.SearchTitle}"; 
            
            
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
