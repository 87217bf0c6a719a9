/*
 * Item view that builds its XAML layout and asks the image data provider for its active color,
 * based on the main carousel.
 */
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.ItemView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.Effects;
using AlmeTix.Shared.Converters;
using AlmeTix.Shared.Forms.MarkupExtensions;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Controls;
using NorvaVio.Shared.Controls;

namespace NorvaVio.Shared.Plp
{
    public partial class PlpSetItemView : BasePlpItemView
    {
        public PlpSetItemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Falls back to the passed color when the provider has no value or returns null.
        /// </summary>
        public override PlpItemColor GetActivePlpItemColor(PlpItemColor plpItemColor) =>
            ImageViewDataProvider.Value?.GetActivePlpItemColor(MainCarouselView) ?? plpItemColor;
    }
}
