/*
 * One-way converter that yields true only for a non-empty IReadOnlyList<PriceHistory>.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.PriceHistorySummary
{
    public class PriceHistoryToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, or a list of any other element type, falls through to false.
            if (value is IReadOnlyList<PriceHistory> priceHistoryList)
            {
                return priceHistoryList.Count > 0;
            }
            return false;
        }

        /// <summary>
        /// Converting back throws, so bindings using this converter must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
