using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's notice for browse-only mode. What it shows is known only by its name, so it holds no state of its own.
    /// </summary>
    public class BrowseOnlyModeComponentViewModel : BasePdpComponentViewModel
    {
        public BrowseOnlyModeComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider) : base(context, loggingProvider)
        {
        }
    }
}
