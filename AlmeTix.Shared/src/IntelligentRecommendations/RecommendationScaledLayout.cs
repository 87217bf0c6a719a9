using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    /// <summary>
    /// Gives its children ScalingFactor of the space it is offered (0.75: three quarters of the
    /// width and height) and asks for no more than that itself, so a child that sizes by its width
    /// is drawn at that fraction.
    /// </summary>
    public class RecommendationScaledLayout : Layout<View>
    {
        public static readonly BindableProperty ScalingFactorProperty = BindableProperty.Create(
            "ScalingFactor", typeof(double), typeof(RecommendationScaledLayout), 1d,
            propertyChanged: (bindable, oldValue, newValue) => ((RecommendationScaledLayout)bindable).InvalidateLayout());

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var factor = (double)GetValue(ScalingFactorProperty);
            var size = Size.Zero;
            foreach (var child in Children)
            {
                var request = child.Measure(widthConstraint * factor, heightConstraint * factor, MeasureFlags.IncludeMargins).Request;
                size = new Size(Math.Max(size.Width, request.Width), Math.Max(size.Height, request.Height));
            }

            return new SizeRequest(size);
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            // The layout is given the scaled size it measured, so its children fill it.
            foreach (var child in Children)
                LayoutChildIntoBoundingRegion(child, new Rectangle(x, y, width, height));
        }
    }
}
