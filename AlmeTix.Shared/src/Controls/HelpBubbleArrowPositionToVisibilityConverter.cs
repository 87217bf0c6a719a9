/*
 * Returns true when the arrow position equals Option1 or Option2, and false otherwise.
 */
using Xamarin.Forms;
using System;
using System.Globalization;

namespace AlmeTix.Shared.Controls
{
    public class HelpBubbleArrowPositionToVisibilityConverter : HelpBubbleArrowPositionConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var position = (HelpBubbleArrowPosition)value;

            return position == Option1 || position == Option2;
        }
    }
}
