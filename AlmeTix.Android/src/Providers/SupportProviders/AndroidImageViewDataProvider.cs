/*
 * Reaches through Xamarin.Forms renderers to the Android views behind shared controls, giving the
 * carousel's current item colour and a native image view tagged for a shared-element transition.
 */
using AlmeTix.Android.Renderers;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Plp;
using AndroidImageView = Android.Widget.ImageView;
using AForms = Xamarin.Forms;
using AFormsImage = Xamarin.Forms.Image;
using AFormsView = Xamarin.Forms.View;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public class AndroidImageViewDataProvider : AlmeTix.Shared.Providers.SupportProviders.Interfaces.IImageViewDataProvider
    {
        public PlpItemColor GetActivePlpItemColor(ImageCarousel imageCarousel)
        {
            var rendererView = AForms.Platform.Android.VisualElementExtensions.GetRenderer(imageCarousel)?.View;
            var carouselRenderer = rendererView as ImageCarouselRenderer;
            // Returns null when the carousel has no renderer yet or its view is not an
            // ImageCarouselRenderer.
            return carouselRenderer?.CurrentPlpItemColor;
        }

        public TransitionImageData GetImageViewData(AFormsView parentView, AFormsImage imageView, string imageSourceUrl)
        {
            var renderer = AForms.Platform.Android.VisualElementExtensions.GetRenderer(imageView);
            // The direct cast throws if the renderer's view exists but is not an Android
            // ImageView.
            var androidImageView = (AndroidImageView) renderer?.View;
            if (androidImageView != null)
            {
                androidImageView.TransitionName = imageSourceUrl;
            }

            // With no renderer yet, the data carries a null view along with the URL.
            return new TransitionImageData(androidImageView, imageSourceUrl);
        }
    }
}
