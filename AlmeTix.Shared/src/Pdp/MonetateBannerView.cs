using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The Monetate banner image, full width.
    /// </summary>
    public class MonetateBannerView : ContentView
    {
        public MonetateBannerView()
        {
            var image = new Image { Aspect = Aspect.AspectFit };
            image.SetBinding(Image.SourceProperty, nameof(MonetateBannerComponentViewModel.ImageUrl));
            this.SetBinding(IsVisibleProperty, nameof(MonetateBannerComponentViewModel.IsVisible));
            Content = image;
        }
    }
}
