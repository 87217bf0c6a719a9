/*
 * Base for converters that test a HelpBubbleArrowPosition against two configurable options,
 * Option1 and Option2. Subclasses decide what a match returns; ConvertBack always throws, so
 * bindings must be one-way.
 */
using Xamarin.Forms;
using System;
using System.Globalization;

namespace AlmeTix.Shared.Controls
{
    public abstract class HelpBubbleArrowPositionConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public HelpBubbleArrowPosition Option1 { get; set; }

        public HelpBubbleArrowPosition Option2 { get; set; }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
