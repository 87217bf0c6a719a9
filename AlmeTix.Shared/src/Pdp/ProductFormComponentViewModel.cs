using System;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's choice form: the colour and size components, stacked. An e-voucher or a
    /// gift card is chosen in its own options instead.
    /// </summary>
    public class ProductFormComponentViewModel : StackedPdpComponentViewModel
    {
        public ProductFormComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IServiceProvider serviceProvider)
            : base(context, loggingProvider, serviceProvider, typeof(ColorComponentViewModel), typeof(SizeComponentViewModel))
        {
        }

        public override bool IsVisible => !Context.IsEvoucher && !Context.IsGiftCard;
    }
}
