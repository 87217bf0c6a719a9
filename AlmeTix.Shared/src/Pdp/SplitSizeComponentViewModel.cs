using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// Split sizes of the product page (sizes chosen in two parts). What it shows is known only by its name, so it holds no state of its own.
    /// </summary>
    public class SplitSizeComponentViewModel : BasePdpComponentViewModel
    {
        public SplitSizeComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider) : base(context, loggingProvider)
        {
        }
    }
}
