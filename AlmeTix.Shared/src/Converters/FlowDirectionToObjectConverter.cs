using System;
using System.Globalization;
using Xamarin.Forms;

namespace AlmeTix.Shared.Converters
{
    /// <summary>
    /// Picks one of two values by reading direction: of the bound element (its effective flow
    /// direction) or of a bound FlowDirection, e.g. a chevron that points the way text runs.
    /// </summary>
    public class FlowDirectionToObjectConverter<T> : IValueConverter
    {
        public T LeftToRight { get; set; }

        public T RightToLeft { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isRightToLeft = value is VisualElement element
                ? element.FlowDirection == FlowDirection.RightToLeft || ((IVisualElementController)element).EffectiveFlowDirection.IsRightToLeft()
                : value is FlowDirection direction && direction == FlowDirection.RightToLeft;
            return isRightToLeft ? RightToLeft : LeftToRight;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
