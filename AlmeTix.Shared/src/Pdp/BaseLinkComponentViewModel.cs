using System.Windows.Input;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// A product page row that reads as a link: a title and a chevron; a tap runs Command.
    /// </summary>
    public abstract class BaseLinkComponentViewModel : BasePdpComponentViewModel
    {
        protected BaseLinkComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider) : base(context, loggingProvider)
        {
        }

        public abstract string Title { get; }

        public virtual string Image => "pdp_chevron_right";

        public abstract ICommand Command { get; }
    }
}
