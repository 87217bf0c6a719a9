using System.ComponentModel;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The Monetate banner image of the product page, shown once the page's Monetate content has
    /// a banner.
    /// </summary>
    public class MonetateBannerComponentViewModel : BasePdpComponentViewModel
    {
        public MonetateBannerComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider) : base(context, loggingProvider)
        {
            if (Context?.Monetate != null)
            {
                Context.Monetate.PropertyChanged += OnMonetatePropertyChanged;
            }
        }

        public string ImageUrl => Context?.Monetate?.MonetatePageContent?.BannerContent?.ImageURL;

        public override bool IsVisible => !string.IsNullOrEmpty(ImageUrl);

        private void OnMonetatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IMonetateSharedService.MonetatePageContent))
            {
                OnPropertyChanged(nameof(ImageUrl));
                OnPropertyChanged(nameof(IsVisible));
            }
        }
    }
}
