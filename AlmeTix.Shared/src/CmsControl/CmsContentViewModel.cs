using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsControl
{
    /// <summary>
    /// CMS content shown inside a native screen (the bag's full-size or slim promotions): the
    /// modules of one CMS page as storefront view models. Height is the height its view was given,
    /// so the host can tell whether there is anything to show.
    /// </summary>
    public class CmsContentViewModel : BaseViewModel, IHasTitle
    {
        private readonly ICmsContentService _cmsContentService;
        private readonly ICmsStorefrontViewModelFactory _storefrontViewModelFactory;
        private IReadOnlyList<ICmsStorefrontViewModel> _cmsStorefrontViewModels = Array.Empty<ICmsStorefrontViewModel>();
        private double _height;

        public CmsContentViewModel(ICmsContentService cmsContentService, ICmsStorefrontViewModelFactory storefrontViewModelFactory)
        {
            _cmsContentService = cmsContentService;
            _storefrontViewModelFactory = storefrontViewModelFactory;
        }

        public string Title => string.Empty;

        public bool IsSkinnyCmsContent { get; set; }

        public double Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }

        public IReadOnlyList<ICmsStorefrontViewModel> CmsStorefrontViewModels
        {
            get => _cmsStorefrontViewModels;
            private set => SetProperty(ref _cmsStorefrontViewModels, value);
        }

        public void SetupCmsContentContext(string pageId, CmsContentRequestSource requestSource)
        {
            LoadModulesAsync(_cmsContentService.GetCmsContentContext(pageId, requestSource)).FireAndForget();
        }

        private async Task LoadModulesAsync(ICmsContentContext context)
        {
            var modules = await context.GetModulesAsync();
            var viewModels = modules
                .Select(module => _storefrontViewModelFactory.CreateViewModel(module))
                .Where(viewModel => viewModel != null)
                .ToList();
            Device.BeginInvokeOnMainThread(() => CmsStorefrontViewModels = viewModels);
        }
    }
}
