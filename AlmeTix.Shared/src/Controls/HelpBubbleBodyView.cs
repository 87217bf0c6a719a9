/*
 * A View with a bindable CornerRadius that defaults to 20 and is bound one-way.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class HelpBubbleBodyView : View
    {
        private const double DefaultCornerRadius = 20;

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Ignores both constraints and always requests 40 by 40.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(40, 40));

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(
                nameof(CornerRadius),
                typeof(double),
                typeof(HelpBubbleBodyView),
                DefaultCornerRadius,
                defaultBindingMode: BindingMode.OneWay);
    }
}
