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
    /// The product page's choice form: the colour and size components, stacked, each made for
    /// the same page.
    /// </summary>
    public class ProductFormComponentViewModel : BasePdpComponentViewModel
    {
        private static readonly Type[] FormComponentTypes = { typeof(ColorComponentViewModel), typeof(SizeComponentViewModel) };

        public ProductFormComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IServiceProvider serviceProvider)
            : base(context, loggingProvider)
        {
            StackedComponentViewModels = FormComponentTypes
                .Select(type => (IComponentViewModel)ActivatorUtilities.CreateInstance(serviceProvider, type, context))
                .ToList();
        }

        public IReadOnlyList<IComponentViewModel> StackedComponentViewModels { get; }

        public override Task InitAsync() => Task.WhenAll(StackedComponentViewModels.Select(component => component.InitAsync()));
    }
}
