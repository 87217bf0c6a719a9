/*
 * Lays out two children found by name, "CarouselLayout" and "OptionsLayout", and centres them
 * together inside the layout's bounds. In portrait the options go under the carousel; otherwise
 * they go to its right. The carousel is the largest rectangle with the view model's image aspect
 * ratio that fits once margins, the options, the spacer and, on tablets, a share of the height are
 * taken out.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlmeTix.Shared.ProductPeek
{
    public class ProductPeekLayout : Layout<View>
    {
        private const int OuterHorizontalMargin = 16;
        private const int OuterVerticalMargin = 20;
        private const int OptionLayoutSpacer = 6;

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            View carouselLayout = this.FindByName<View>("CarouselLayout");
            View optionsLayout = this.FindByName<View>("OptionsLayout");

            double aspectRatio;
            double optionsHeight;

            DisplayInfo displayInfo = DeviceDisplay.MainDisplayInfo;
            bool isPortrait = displayInfo.Orientation == DisplayOrientation.Portrait;

            // The ratio is width over height. It falls back to 2:3 when the binding context is not
            // a ProductPeekViewModel.
            aspectRatio = (BindingContext as ProductPeekViewModel)?.ImageCarouselConfig.ImageAspectRatio ?? 0.6666666666666666;

            // Options are measured at the full width with unbounded height, and both branches use
            // this height.
            SizeRequest idealOptionsSize = optionsLayout.Measure(width, double.PositiveInfinity);
            optionsHeight = idealOptionsSize.Request.Height;

            if (isPortrait)
            {
                double availableWidth = width - (OuterHorizontalMargin * 2);
                double availableHeight = height - (OuterVerticalMargin * 2) - optionsHeight - OptionLayoutSpacer - (DeviceInfo.Idiom == DeviceIdiom.Tablet ? (height * 0.2) : 0);
                // Example on a phone with a 400x800 layout, ratio 0.667 and options 100 high:
                // available space is 368 by 654 (800-40-100-6), ideal height is 552, which fits,
                // so the carousel is 368x552 at y=71 and the options start at y=629.
                double idealHeight = availableWidth / aspectRatio;
                double actualWidth = idealHeight > availableHeight ? availableHeight * aspectRatio : availableWidth;
                double actualHeight = idealHeight > availableHeight ? availableHeight : idealHeight;
                double imageX = (width - actualWidth) / 2;
                double imageY = (height - (actualHeight + optionsHeight + OptionLayoutSpacer)) / 2;
                double optionsY = imageY + actualHeight + OptionLayoutSpacer;

                Xamarin.Forms.Layout.LayoutChildIntoBoundingRegion(carouselLayout, new Rectangle(imageX, imageY, actualWidth, actualHeight));
                Xamarin.Forms.Layout.LayoutChildIntoBoundingRegion(optionsLayout, new Rectangle(imageX, optionsY, actualWidth, optionsHeight));
            }
            else
            {
                // The options width is measured under a 250 width limit and is then taken out of
                // the carousel's available width.
                SizeRequest minimumOptionsSize = optionsLayout.Measure(250, optionsHeight);
                double optionsWidth = minimumOptionsSize.Request.Width;

                double availableWidth = width - (OuterHorizontalMargin * 2) - optionsWidth - OptionLayoutSpacer;
                double availableHeight = height - (OuterVerticalMargin * 2) - (DeviceInfo.Idiom == DeviceIdiom.Tablet ? (height * 0.15) : 0);
                double idealHeight = availableWidth / aspectRatio;
                // When the ideal height is too tall, the carousel is bound by height and its width
                // is derived from the ratio.
                double actualWidth = idealHeight > availableHeight ? availableHeight * aspectRatio : availableWidth;
                double actualHeight = idealHeight > availableHeight ? availableHeight : idealHeight;
                double imageX = (width - (actualWidth + optionsWidth + OptionLayoutSpacer)) / 2;
                double imageY = (height - actualHeight) / 2;
                double optionsX = imageX + actualWidth + OptionLayoutSpacer;
                // The options are centred vertically on their own, apart from the carousel's
                // position.
                double optionsY = (height - optionsHeight) / 2;

                Xamarin.Forms.Layout.LayoutChildIntoBoundingRegion(carouselLayout, new Rectangle(imageX, imageY, actualWidth, actualHeight));
                Xamarin.Forms.Layout.LayoutChildIntoBoundingRegion(optionsLayout, new Rectangle(optionsX, optionsY, optionsWidth, optionsHeight));
            }
        }
    }
}
