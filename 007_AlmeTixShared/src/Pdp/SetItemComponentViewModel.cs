using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// One item of a product set: its title block with the item's picture, then its colour and
    /// size form, stacked (SetItemView).
    /// </summary>
    public class SetItemComponentViewModel : BasePdpComponentViewModel
    {
        private static readonly Type[] SetItemComponentTypes = { typeof(SetItemProductInfoComponentViewModel), typeof(ProductFormComponentViewModel) };

        public SetItemComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IServiceProvider serviceProvider)
            : base(context, loggingProvider)
        {
            StackedComponentViewModels = SetItemComponentTypes
                .Select(type => (IComponentViewModel)ActivatorUtilities.CreateInstance(serviceProvider, type, context))
                .ToList();
        }

        public IReadOnlyList<IComponentViewModel> StackedComponentViewModels { get; }

        public override Task InitAsync() => Task.WhenAll(StackedComponentViewModels.Select(component => component.InitAsync()));
    }
}
