using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's coordinating items. What it shows is known only by its name, so it holds no state of its own.
    /// </summary>
    public class CoordsComponentViewModel : BasePdpComponentViewModel
    {
        public CoordsComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider) : base(context, loggingProvider)
        {
        }
    }
}
