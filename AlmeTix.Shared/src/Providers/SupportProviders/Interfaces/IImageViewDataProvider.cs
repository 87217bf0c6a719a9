/*
 * Builds TransitionImageData for an image inside a parent view, and reads the active PlpItemColor
 * from an ImageCarousel. The imageSourceUrl argument defaults to null when omitted.
 */
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Plp;

namespace AlmeTix.Shared.Providers.SupportProviders.Interfaces
{
    public interface IImageViewDataProvider
    {
        TransitionImageData GetImageViewData(View parentView, Xamarin.Forms.Image imageView, string imageSourceUrl = null);
        PlpItemColor GetActivePlpItemColor(ImageCarousel imageCarousel);
    }
}
