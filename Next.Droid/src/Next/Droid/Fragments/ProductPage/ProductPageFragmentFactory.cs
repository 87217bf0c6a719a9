using System;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Fragments.SofaBedChairs;
using Next.Droid.Fragments.Web;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Pdp;

namespace Next.Droid.Fragments.ProductPage
{
    /// <summary>
    /// Makes the fragment a selected product opens in: the native product page, or a web page
    /// of the product's spread URL when the product page is to be shown as a web view, or the
    /// sofa, bed and chair page of a configurable product's link (StoreFrontLinkUrl).
    /// </summary>
    public static class ProductPageFragmentFactory
    {
        public static BaseFragment Create(ProductSelectedMessage message, bool openAsWebView)
        {
            if (openAsWebView && !string.IsNullOrEmpty(message.SpreadUrl))
            {
                var webFragment = new DeepLinkedWebFragment { TargetUrl = message.SpreadUrl };
                // The web fragment fills the screen; the caller reads the flag before OnCreate sets it.
                ((BaseFragment)webFragment).IsFullScreen = true;
                return webFragment;
            }

            if (!string.IsNullOrEmpty(message.StoreFrontLinkUrl))
            {
                var sbcFragment = new SBCProductPageFragment();
                sbcFragment.ViewModel.TargetAPIUrl = message.StoreFrontLinkUrl;
                return sbcFragment;
            }

            // A gift card or e-voucher (G00, E00) has its choices on the component product page only.
            var itemNumber = message.ItemNumber ?? string.Empty;
            if (itemNumber.StartsWith(ProductPageConstants.GiftCardsBook, StringComparison.OrdinalIgnoreCase) || itemNumber.StartsWith(ProductPageConstants.EvoucherBook, StringComparison.OrdinalIgnoreCase))
            {
                var services = Ioc.Default;
                return services.Construct<FormsContainerFragment<PdpComponentHostViewModel>>(
                    services.Construct<PdpComponentHostViewModel>(message.ItemNumber), false, services.GetRequiredService<IFragmentProvider>());
            }

            var fragment = new ProductPageFragment();
            var viewModel = fragment.ViewModel;
            viewModel.ItemNumber = message.ItemNumber;
            viewModel.PageReference = message.PageReference;
            viewModel.Source = message.Source;
            viewModel.SpreadUrl = message.SpreadUrl;
            viewModel.SetItems = message.SetItems;
            viewModel.IsBrandedMarkdownItem = message.IsBrandedMarkdownItem;
            viewModel.ClearanceItemInfoItem = message.ClearanceItemInfoItem;
            return fragment;
        }
    }
}
