/*
 * Hosts a single aspect-filling image that covers the control's whole bounds and shows the
 * LoadingBlockColor resource as its background until a picture appears. Both measuring and laying
 * out are passed straight to that one child.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public class RecommendationImage : Layout<View>
    {
        /// <summary>
        /// The property defaults to null and uses one-time binding, so a bound value is picked up
        /// when the binding context is set but later source changes are not.
        /// </summary>
        public static readonly BindableProperty RecommendationImageSourceProperty = BindableProperty.Create(
            nameof(RecommendationImageSource), typeof(ImageSource), typeof(RecommendationImage), null, BindingMode.OneTime);

        private readonly Image _productImage;

        public RecommendationImage()
        {
            _productImage = new Image
            {
                Aspect = Aspect.AspectFill
            };

            _productImage.SetDynamicResource(BackgroundColorProperty, "LoadingBlockColor");

            Children.Add(_productImage);
        }

        public ImageSource RecommendationImageSource
        {
            get => (ImageSource)GetValue(RecommendationImageSourceProperty);
            set => SetValue(RecommendationImageSourceProperty, value);
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            return _productImage.Measure(widthConstraint, heightConstraint);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Clearing the source first turns the next assignment into a real change even when the
            // new source equals the old one, so the image reloads for each new binding context.
            _productImage.Source = null;
            _productImage.Source = RecommendationImageSource;
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            LayoutChildIntoBoundingRegion(_productImage, new Rectangle(x, y, width, height));
        }
    }
}
