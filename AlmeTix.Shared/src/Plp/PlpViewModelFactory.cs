using System;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Builds each product list's view model with the app's registered PLP services.
    /// </summary>
    public class PlpViewModelFactory : IPlpViewModelFactory
    {
        private readonly IServiceProvider _serviceProvider;

        public PlpViewModelFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public IPlpViewModel Create(SearchType searchType, bool shouldShowColorChips)
            => ActivatorUtilities.CreateInstance<PlpViewModel>(_serviceProvider, searchType, shouldShowColorChips);
    }
}
