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
    /// A product page component made of other components, stacked, each made for the same page.
    /// </summary>
    public abstract class StackedPdpComponentViewModel : BasePdpComponentViewModel
    {
        protected StackedPdpComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IServiceProvider serviceProvider, params Type[] componentTypes)
            : base(context, loggingProvider)
        {
            StackedComponentViewModels = componentTypes
                .Select(type => (IComponentViewModel)ActivatorUtilities.CreateInstance(serviceProvider, type, context))
                .ToList();
        }

        public IReadOnlyList<IComponentViewModel> StackedComponentViewModels { get; }

        public override Task InitAsync() => Task.WhenAll(StackedComponentViewModels.Select(component => component.InitAsync()));
    }
}
