/*
 * An item view whose swatch spacing depends on the iOS screen size, and whose active color comes
 * from the main carousel when a provider exists.
 */
using NorvaVio.Shared.Controls;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Plp.ItemView;
using Xamarin.Essentials;

namespace NorvaVio.Shared.Plp
{
    public partial class PlpColorChipsItemView : BasePlpItemView
    {
        public int SwatchItemSpacing { get; private set; }

        public PlpColorChipsItemView()
        {
            SwatchItemSpacing = 6;
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // Converts pixels to device-independent units, e.g. 1284 / 3 = 428 > 410 gives
                // spacing 8, while 1170 / 3 = 390 keeps 6.
                if ((DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait ?
                    DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density :
                    DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density) > 410)
                {
                    SwatchItemSpacing = 8;
                }
            }
            // The spacing is set before the XAML is loaded.
            InitializeComponent();
        }

        public override PlpItemColor GetActivePlpItemColor(PlpItemColor plpItemColor)
        {
            // Falls back to the passed color if the provider or its result is null.
            return ImageViewDataProvider.Value?.GetActivePlpItemColor(MainCarouselView) ?? plpItemColor;
        }
    }
}
