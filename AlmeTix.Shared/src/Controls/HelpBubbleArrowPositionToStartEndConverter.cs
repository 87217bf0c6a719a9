/*
 * Maps an arrow position to LayoutOptions.Start when it equals Option1 or Option2, and to End
 * otherwise.
 */
using Xamarin.Forms;
using System;
using System.Globalization;

namespace AlmeTix.Shared.Controls
{
    public class HelpBubbleArrowPositionToStartEndConverter : HelpBubbleArrowPositionConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a HelpBubbleArrowPosition; null or any other type makes this cast
            // throw.
            var position = (HelpBubbleArrowPosition)value;

            return position == Option1 || position == Option2 ? LayoutOptions.Start : LayoutOptions.End;
        }
    }
}
