using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The premium brand's header at the top of the product page; the view picks the brand's art
    /// by Shared.Brands.PremiumBrand.Name. Shown only while the product has a premium brand.
    /// </summary>
    public class PremiumBrandsHeaderComponentViewModel : BasePdpComponentViewModel
    {
        public PremiumBrandsHeaderComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider)
            : base(context, loggingProvider)
        {
            if (Shared?.Brands != null)
            {
                Shared.Brands.PropertyChanged += (s, e) => OnPropertyChanged(nameof(IsVisible));
            }
        }

        public override bool IsVisible => Shared?.Brands?.HasPremiumBrand == true;
    }
}
