using System;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's choice form: the colour and size components, stacked.
    /// </summary>
    public class ProductFormComponentViewModel : StackedPdpComponentViewModel
    {
        public ProductFormComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IServiceProvider serviceProvider)
            : base(context, loggingProvider, serviceProvider, typeof(ColorComponentViewModel), typeof(SizeComponentViewModel))
        {
        }
    }
}
