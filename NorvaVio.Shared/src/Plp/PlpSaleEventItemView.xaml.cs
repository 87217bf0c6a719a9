/*
 * Sale-event PLP item view that attaches image view data, taken from its MainImage, to the active
 * color it is given.
 */
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.ItemView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Plp
{
    public partial class PlpSaleEventItemView : SaleEventPlpItemView
    {
        public PlpSaleEventItemView()
        {
            InitializeComponent();
        }
        public override PlpItemColor GetActivePlpItemColor(PlpItemColor plpItemColor)
        {
            // When ImageViewDataProvider.Value is null, ImageViewMetaData is overwritten with null
            // rather than left unchanged.
            plpItemColor.ImageViewMetaData = ImageViewDataProvider.Value?.GetImageViewData(this, MainImage);
            // The same instance passed in is returned, modified in place.
            return plpItemColor;
        }

    }
}
