/*
 * Supplies fixed layout and feature values that override the base provider, plus premium-brand
 * styling read as JSON from a LaunchDarkly flag. Recommendation sizes form a chain: width feeds
 * image height, which feeds cell height, which feeds ribbon height.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Infrastructure.LaunchDarkly;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Providers;

namespace NorvaVio.Shared.Providers
{
	public class AppValueProvider : BaseAppValueProvider
	{
		/// <summary>
		/// The same service is passed to the base constructor; here it only backs PdpPremiumBrands.
		/// </summary>
		private readonly ILaunchDarklyService _launchDarklyService;

		public override string AkamaiImageBaseUrl => "https://cdn.shopbrand.example";

		public override bool CookieMessageHasRoundedCorners => true;

		public override string CountrySelectorCheckIconName => "check";

		public override float NmlDepartmentHeight => 72f;

		public override bool OrderTrackingHeaderIconEnabled => true;

		/// <summary>
		/// The flag is queried on every read, because the expression body is evaluated each time.
		/// </summary>
		public override IReadOnlyDictionary<string, PremiumBrandDefinition> PdpPremiumBrands => _launchDarklyService.GetJsonVariation<Dictionary<string, PremiumBrandDefinition>>("app.configuration.premiumbrandstyling");

		public override bool ShouldDisplayStoreLocatorAllDetailedServices => false;

		public override bool ShowConfigurableQuickFilterImages => true;

		public override int GetIntelRecsCellHeight()
		{
			// Adds 86 to the image height, e.g. image 130 gives cell 216.
			return GetIntelRecsImageHeight() + 86;
		}

		public override int GetIntelRecsImageHeight()
		{
			// Divides in float before truncating, e.g. a ratio of 0.8 gives 104 / 0.8 = 130.
			return (int)((float)GetIntelRecsImageWidth() / ImageAspectRatio);
		}

		public override int GetIntelRecsImageWidth()
		{
			return 104;
		}

		public override int GetIntelRecsRibbonHeight()
		{
			// Adds 51 to the cell height, e.g. cell 216 gives ribbon 267.
			return GetIntelRecsCellHeight() + 51;
		}

		public AppValueProvider(ILaunchDarklyService launchDarklyService)
			: base(launchDarklyService)
		{
			_launchDarklyService = launchDarklyService;
		}
	}
}
