using System;
using System.Collections.Generic;
using System.Linq;
using TinyMessenger;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.CmsStorefront.Analytics;
using AlmeTix.Shared.Messages.Homepage;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms;

namespace AlmeTix.Shared.Homepage
{
    /// <summary>
    /// The native home page: each RefreshHomepageMessage's modules become the page's storefront
    /// view models, in order; modules with no storefront view are dropped.
    /// </summary>
    public class HomepageViewModel : BaseViewModel, IHomepageViewModel, IDisposable
    {
        private readonly ITinyMessengerHub _messengerHub;
        private readonly ICmsStorefrontViewModelFactory _storefrontViewModelFactory;
        private readonly ICmsStorefrontAnalytics _storefrontAnalytics;
        private TinyMessageSubscriptionToken _refreshToken;
        private IReadOnlyList<ICmsStorefrontViewModel> _cmsStorefrontViewModels = Array.Empty<ICmsStorefrontViewModel>();

        public HomepageViewModel(ITinyMessengerHub messengerHub, ICmsStorefrontViewModelFactory storefrontViewModelFactory,
            ICmsStorefrontAnalytics storefrontAnalytics)
        {
            _messengerHub = messengerHub;
            _storefrontViewModelFactory = storefrontViewModelFactory;
            _storefrontAnalytics = storefrontAnalytics;
            SubscribeToMessages();
        }

        public string Title => string.Empty;

        public IReadOnlyList<ICmsStorefrontViewModel> CmsStorefrontViewModels
        {
            get => _cmsStorefrontViewModels;
            private set => SetProperty(ref _cmsStorefrontViewModels, value);
        }

        public void SubscribeToMessages()
        {
            _refreshToken ??= _messengerHub.Subscribe<RefreshHomepageMessage>(RefreshHomepage);
        }

        private void RefreshHomepage(RefreshHomepageMessage message)
        {
            var modules = message.Modules ?? Array.Empty<CmsContent.Module.ICmsModule>();
            var viewModels = modules
                .Select(module => _storefrontViewModelFactory.CreateViewModel(module))
                .Where(viewModel => viewModel != null)
                .ToList();
            Device.BeginInvokeOnMainThread(() => CmsStorefrontViewModels = viewModels);
            _storefrontAnalytics.SendPageLoadedEvent(modules);
        }

        public void Dispose()
        {
            _refreshToken?.Dispose();
            _refreshToken = null;
        }
    }
}
