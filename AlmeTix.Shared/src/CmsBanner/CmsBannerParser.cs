using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsStorefront;

namespace AlmeTix.Shared.CmsBanner
{
    /// <summary>
    /// Builds a banner's modules as the storefront does; modules it has no view for are left out.
    /// </summary>
    public class CmsBannerParser : ICmsBannerParser
    {
        private readonly ICmsStorefrontViewModelFactory _storefrontViewModelFactory;

        public CmsBannerParser(ICmsStorefrontViewModelFactory storefrontViewModelFactory)
        {
            _storefrontViewModelFactory = storefrontViewModelFactory;
        }

        public IReadOnlyList<ICmsStorefrontViewModel> Parse(IReadOnlyList<ICmsModule> modules) =>
            (modules ?? new List<ICmsModule>())
                .Select(module => _storefrontViewModelFactory.CreateViewModel(module))
                .Where(viewModel => viewModel != null)
                .ToList();
    }
}
