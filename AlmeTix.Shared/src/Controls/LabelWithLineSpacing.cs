/*
 * Label subclass that adds a bindable LineSpacing value, 0 by default; the class only stores the
 * value, so any spacing effect comes from whatever code reads the property.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class LabelWithLineSpacing : Label
    {
        private const double DefaultLineSpacing = 0;
        
        public static readonly BindableProperty LineSpacingProperty =
            BindableProperty.Create(nameof(LineSpacing), typeof(double), typeof(LabelWithLineSpacing), DefaultLineSpacing);

        public double LineSpacing
        {
            get => (double) GetValue(LineSpacingProperty);
            set => SetValue(LineSpacingProperty, value);
        }
    }
}
