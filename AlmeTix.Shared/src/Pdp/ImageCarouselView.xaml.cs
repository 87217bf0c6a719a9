/*
 * Sizes and animates a product-detail image carousel. OnMeasure picks a carousel style from the
 * orientation and device idiom. It then derives the height from the width, minus the peek-area
 * insets, and the configured aspect ratio. When the shared view context has custom feature
 * animations on and its initial load is unfinished, the indicators are hidden and the buttons
 * shifted aside until InitialLoadComplete fires, then animated back.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Controls;
using System.ComponentModel;

namespace AlmeTix.Shared.Pdp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageCarouselView : ContentView
    {
        public ImageCarouselView()
        {
            InitializeComponent();
        }


        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            if (DeviceDisplay.MainDisplayInfo.Orientation is DisplayOrientation.Portrait && DeviceInfo.Idiom is DeviceIdiom.Tablet)
            {
                MainImageCarousel.Style = Application.Current.Resources["PdpImageCarouselPortraitTabletStyle"] as Style;
            }
            else
            {
                MainImageCarousel.Style = Application.Current.Resources["PdpImageCarouselStyle"] as Style;
            }

            var isPortrait = DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait;

            var peekAreaInsets = Application.Current.Resources.GetImageCarouselViewPeekAreaInsets(isPortrait);

            // Falls back to 2/3 when the binding context is not an
            // ImageCarouselComponentViewModel.
            double aspectRatio = (BindingContext as ImageCarouselComponentViewModel)?.Config.ImageAspectRatio ?? 2d / 3d;
            // Example: width 400 with 40 of horizontal insets and ratio 2/3 gives 360 / (2/3) =
            // 540.
            double newHeight = (widthConstraint - peekAreaInsets.HorizontalThickness) / aspectRatio;

            return new SizeRequest(new Size(widthConstraint, newHeight));
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is BasePdpComponentViewModel bindingContext)
            {
                IPdpViewContext? shared = bindingContext.Shared;

                if (shared is not null &&
                    shared.IsCustomFeatureAnimationsActive &&
                    !shared.IsInitialLoadComplete)
                {
                    IndicatorContainer.Opacity = 0;
                    IndicatorView.Opacity = 0;

                    // The sign follows layout direction, so in right-to-left layouts the buttons
                    // start 100 units to the left.
                    ButtonContainer.TranslationX = this.IsRtl() ? -100 : 100;

                    shared.InitialLoadComplete += ViewContext_InitialLoadComplete;
                }
            }
        }

        private void ViewContext_InitialLoadComplete(object sender, EventArgs e)
        {
            // Event handlers return void, so the async animation runs on after this returns.
            ViewContext_InitialLoadCompleteAsync(sender, e).FireAndForget();
        }

        private async Task ViewContext_InitialLoadCompleteAsync(object sender, EventArgs e)
        {
            var viewContext = sender as IPdpViewContext;
            if (viewContext != null)
            {
                // Unsubscribing first keeps a repeated event from replaying the animation.
                viewContext.InitialLoadComplete -= ViewContext_InitialLoadComplete;
            }

            await Task.Delay(400);

            // The fades take 1000 ms and the slide 300 ms; WhenAll waits for all before completion
            // is reported.
            await Task.WhenAll([
                IndicatorContainer.FadeTo(1, 1000, Easing.CubicOut),
                IndicatorView.FadeTo(1, 1000, Easing.CubicOut),
                ButtonContainer.TranslateTo(0, 0, 300, Easing.CubicOut)
                ]);

            viewContext?.CustomFeatureAnimationsComplete();
        }

        private void MainImageCarousel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName is "ItemsSource")
            {
                // Rebuilds the indicators so they match the new items.
                IndicatorView.UpdateIndicators();
            }
        }
    }
}
