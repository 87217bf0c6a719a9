using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// A content view whose height follows its width at AspectRatio; without a ratio it measures
    /// as a plain content view.
    /// </summary>
    public class AspectRatioContentView : ContentView
    {
        public static readonly BindableProperty AspectRatioProperty =
            BindableProperty.Create(nameof(AspectRatio), typeof(AspectRatio?), typeof(AspectRatioContentView), null,
                propertyChanged: (b, o, n) => ((AspectRatioContentView)b).InvalidateMeasure());

        public AspectRatio? AspectRatio
        {
            get => (AspectRatio?)GetValue(AspectRatioProperty);
            set => SetValue(AspectRatioProperty, value);
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            if (AspectRatio is AspectRatio ratio && !double.IsInfinity(widthConstraint))
            {
                var height = ratio.GetHeightFromWidth(widthConstraint);
                return new SizeRequest(new Size(widthConstraint, height));
            }

            return base.OnMeasure(widthConstraint, heightConstraint);
        }
    }
}
