using System.Linq;
using AlmeTix.Shared.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlmeTix.Shared.Extensions
{
    public static class ImageCarouselResourceExtensions
    {
        /// <summary>
        /// The peek area insets that the product image carousel's style for this orientation sets
        /// (the portrait tablet style on a tablet held upright, else the default style); none if the
        /// style sets none.
        /// </summary>
        public static Thickness GetImageCarouselViewPeekAreaInsets(this ResourceDictionary resources, bool isPortrait)
        {
            var key = isPortrait && DeviceInfo.Idiom == DeviceIdiom.Tablet ? "PdpImageCarouselPortraitTabletStyle" : "PdpImageCarouselStyle";
            var style = resources.TryGetValue(key, out var value) ? value as Style : null;
            return style?.Setters.FirstOrDefault(setter => setter.Property == ImageCarousel.PeekAreaInsetsProperty)?.Value is Thickness insets
                ? insets
                : default;
        }
    }
}
