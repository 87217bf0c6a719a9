using System;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// One item of a product set: its title block with the item's picture, then its colour and
    /// size form, stacked (SetItemView).
    /// </summary>
    public class SetItemComponentViewModel : StackedPdpComponentViewModel
    {
        public SetItemComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IServiceProvider serviceProvider)
            : base(context, loggingProvider, serviceProvider, typeof(SetItemProductInfoComponentViewModel), typeof(ProductFormComponentViewModel))
        {
        }
    }
}
