/*
 * Serves both banner interfaces with every page's banner URI null, so no banner address exists for
 * any page.
 */
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace NorvaVio.Shared.Providers
{
	public class BannerProvider : IBannerProvider, IBannerService
	{
		public string HomePageBannerUri => null;

		public string ProductDetailPageBannerUri => null;

		public string ProductListPageBannerUri => null;

		public string ShoppingBagPageBannerUri => null;

		public BannerProvider()
		{
		}
	}
}
