using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront
{
    /// <summary>
    /// Stacks the storefront's modules top to bottom, one view per item of ItemsSource, chosen by
    /// ItemTemplateSelector. Spacing goes above each visible module but the first, unless the
    /// module's view says it needs none (NeedsVerticalSpacing="False", e.g. a banner that hides
    /// itself).
    /// </summary>
    public class CmsStorefrontStackLayout : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(CmsStorefrontStackLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => BindableLayout.SetItemsSource(bindable, (IEnumerable)newValue));

        public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.Create(
            nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(CmsStorefrontStackLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => BindableLayout.SetItemTemplateSelector(bindable, (DataTemplateSelector)newValue));

        public static readonly BindableProperty NeedsVerticalSpacingProperty = BindableProperty.CreateAttached(
            "NeedsVerticalSpacing", typeof(bool), typeof(CmsStorefrontStackLayout), true,
            propertyChanged: (bindable, oldValue, newValue) => ((bindable as Element)?.Parent as CmsStorefrontStackLayout)?.InvalidateLayout());

        public static bool GetNeedsVerticalSpacing(BindableObject view) => (bool)view.GetValue(NeedsVerticalSpacingProperty);

        public static void SetNeedsVerticalSpacing(BindableObject view, bool value) => view.SetValue(NeedsVerticalSpacingProperty, value);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            set => SetValue(ItemTemplateSelectorProperty, value);
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var contentWidth = Math.Max(0d, widthConstraint - Padding.HorizontalThickness);
            double width = 0, height = 0;
            var first = true;
            foreach (var child in Children.Where(c => c.IsVisible))
            {
                var size = child.Measure(contentWidth, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request;
                height += SpacingAbove(child, first) + size.Height;
                width = Math.Max(width, size.Width);
                first = false;
            }

            return new SizeRequest(new Size(width + Padding.HorizontalThickness, height + Padding.VerticalThickness));
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            var top = y;
            var first = true;
            foreach (var child in Children.Where(c => c.IsVisible))
            {
                top += SpacingAbove(child, first);
                var childHeight = child.Measure(width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height;
                LayoutChildIntoBoundingRegion(child, new Rectangle(x, top, width, childHeight));
                top += childHeight;
                first = false;
            }
        }

        private double SpacingAbove(View child, bool first) =>
            first || !GetNeedsVerticalSpacing(child) ? 0d : Spacing;
    }
}
