using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// A box drawn with rounded corners, an optional border and a fill of BackgroundColor or
    /// GradientBrush; the platform renderer draws it.
    /// </summary>
    public class RoundedCornerView : View
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(RoundedCornerView), default(CornerRadius));

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(RoundedCornerView), Color.Transparent);

        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(RoundedCornerView), 0d);

        public static readonly BindableProperty GradientBrushProperty =
            BindableProperty.Create(nameof(GradientBrush), typeof(LinearGradientBrush), typeof(RoundedCornerView), null);

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        public LinearGradientBrush GradientBrush
        {
            get => (LinearGradientBrush)GetValue(GradientBrushProperty);
            set => SetValue(GradientBrushProperty, value);
        }
    }
}
