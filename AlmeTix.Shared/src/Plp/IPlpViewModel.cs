using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using AlmeTix.Shared.AddToBagNotification;
using AlmeTix.Shared.CmsBanner;
using AlmeTix.Shared.Core;
using EpmSearchItem = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.SearchItem;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.PriceHistorySummary;
using AlmeTix.Shared.UspBanner;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Get-only members can only change through the implementation, so callers go through the
    /// methods below, and bound views rely on INotifyPropertyChanged to see the new values.
    /// </summary>
    public interface IPlpViewModel : IBaseViewModel, INotifyPropertyChanged, ICmsBannerContext, IComponentContext, IPlpCanGoToPdp, IPlpCanToggleFavourite
    {
        #region Properties

        IProductCollection Products { get; }
        bool IsSaleEvent { get; }
        /// <summary>
        /// Unlike most flags here, this one is settable through the interface, so callers outside
        /// the implementation may change it.
        /// </summary>
        bool HasEmbeddedProductInfo { get; set; }
        bool IsSofaUrl { get; set; }
        bool IsScreenReaderEnabled { get; }
        bool ShowBranded { get; }
        int BrandedHeaderHeight { get; }
        bool HasMixedItems { get; }
        bool HasItemSetItems { get; }
        bool ShowQuickFilterImages { get; }
        string BannerUri { get; }
        string BrandedTitle { get; }
        string ItemCountDescription { get; }

        /// <summary>
        /// Needed to identify how many products are required before automatic pagination begins
        /// </summary>
        int GetMoreProductsThreshold { get; set; }

        /// <summary>
        /// Needed to show a spinner while adding a product to the bag
        /// </summary>
        bool IsAddingToBag { get; }

        bool ShowUspBanner { get; }

        CmsBannerViewModel CmsBannerViewModel { get; }

        IReadOnlyList<QuickFilter> QuickFilters { get; }

        /// <summary>
        /// Settable through the interface, as is PriceHistorySummary below.
        /// </summary>
        AddToBagNotificationDetails AddToBagNotification { get; set; }

        PriceHistorySummaryDetails PriceHistorySummary { get; set; }

        UspBannerViewModel UspBannerViewModel { get; }

        #endregion

        #region Commands

        ICommand GoToPdpCommand { get; }

        ICommand ProductPeekCommand { get; }

        ICommand ToggleFavouriteCommand { get; }

        ICommand ShowPriceHistoryCommand { get; }

        ICommand SelectSizeCommand { get; }

        ICommand AddToBagCommand { get; }

        ICommand ViewBagCommand { get; }

        ICommand CheckoutCommand { get; }

        ICommand GoToColorSelectorCommand { get; }

        /// <summary>
        /// User via automatic or manual pagination
        /// </summary>
        ICommand GetMoreProductsCommand { get; }

        ICommand QuickFilterSelected { get; }

        ICommand GoToOsaPlpCommand { get; }

        ICommand ToggleWishListCommand { get; }


        #endregion

        #region Methods

        /// <summary>
        /// Needed to set its view model`s NavigationService (that is also given to view model items) and IMessageBox via PlpItemListener
        /// </summary>
        void SetProductListHostListener(IPlpHostListener productListListener);

        /// <summary>
        /// The default value is bound at the call site from the type the call goes through, so
        /// calls made via this interface get its default even if an implementation declares another
        /// one.
        /// </summary>
        void SetImageUrls(string studioImageBaseUrl,
                          string searchImageBaseUrl,
                          string swatchImageBaseUrl,
                          string resolutionSuffix = "");

        /// <summary>
        /// Either clears view model to has only new passed items or appends passed items to its existed ones
        /// </summary>
        /// <returns>Async task</returns>
        Task UpdateProductsAsync(IList<SearchItem> newSearchItems, int totalItems);
        /// <summary>
        /// Overload for the Epm search model. Passing a bare null is a compile-time ambiguity
        /// between the two overloads, so the argument must be typed.
        /// </summary>
        Task UpdateProductsAsync(IList<EpmSearchItem> newSearchItemsV2, int totalItems);

        /// <summary>
        /// Needed by LOVE space: clears product list to show next category products.
        /// </summary>
        void ResetProducts();

        /// <summary>
        /// LOVE space product list scrolls to top passing 0 and false to ScrollToRequested event
        /// </summary>
        void ResetScroll(bool isAnimated);

        void DidScroll(double verticalDelta, double verticalOffset, double contentHeight, int lastVisibleItemIndex);

        void UpdateBrandedState(bool isBranded, string brandedTitle, string itemCountDescription);

        void UpdateBrandedHeaderHeight(int brandedHeaderHeight);

        void SetProductListPageListener(IPlpPageListener productListPageListener);

        void UpdateQuickFilters(IReadOnlyList<QuickFilter> quickFilters);

        void UpdateCmsBanner(string cmsPageId);

        void SetGoogleAdData(string departmentCode);

        void ScrollToPosition(int position);

        void UpdateUspBannerVisibility(IList<SearchItem> searchItems);

        /// <summary>
        /// Same overload pattern as UpdateProductsAsync; a bare null argument cannot pick between
        /// the two overloads.
        /// </summary>
        void UpdateUspBannerVisibility(IList<EpmSearchItem> searchItems);
        #endregion
    }

}
