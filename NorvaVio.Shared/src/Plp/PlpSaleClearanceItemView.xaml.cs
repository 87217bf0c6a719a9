/*
 * Item view that loads its XAML layout when constructed and attaches view data for its main image
 * to the active color entry.
 */
using Xamarin.Forms;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.ItemView;
namespace NorvaVio.Shared.Plp
{
	public partial class PlpSaleClearanceItemView : BasePlpItemView
	{
		public PlpSaleClearanceItemView() => InitializeComponent();

		public override PlpItemColor GetActivePlpItemColor(PlpItemColor plpItemColor)
		{
			// Changes and returns the same color object, and stores null metadata when the
			// provider's Value is null.
			plpItemColor.ImageViewMetaData = ImageViewDataProvider.Value?.GetImageViewData(this, MainImage, plpItemColor.ImageUrl);
			return plpItemColor;
		}
	}
}
