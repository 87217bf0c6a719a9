/*
 * Drives a store stock lookup for one product option, keyed by the item code plus option number
 * and a postcode. PostcodeEnteredCommand runs ClearSearchResults, ExecuteSearchAsync and
 * RefreshSearchResults in that order. The last response is cached in _searchResponse, and the
 * in-stock toggle re-filters that cached data. Each row's add action goes through
 * SizeSelectorListener. A CollectInStoreItemAddedToBagMessage from the messenger hub then either
 * closes the popup or shows a notification. UnsubscribeMessages releases that subscription.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using TinyMessenger;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Models.CollectInStore;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.SizeSelector;
using Xamarin.Essentials;
using IEssentials = AlmeTix.Shared.Services.Interfaces.IEssentials;

namespace AlmeTix.Shared.CollectInStore;

public class CollectInStoreViewModel : ObservableObject
{
    private readonly ICollectInStoreEnquiryService _enquiryService;
    private readonly ITranslationProvider _translationProvider;
    private readonly ITinyMessengerHub _messengerHub;
    private TinyMessageSubscriptionToken? _collectInStoreItemAddedToBagMessageReceivedToken;
    private readonly IEssentials _essentials;
    private readonly IAnalyticsService _analyticsService;
    private readonly IFirebaseStrings _firebaseStrings;
    private readonly IKeyValueStorageService _keyValueStorageService;
    private readonly ICollectInStoreAccessibilityService _collectInStoreAccessibilityService;
    /// <summary>
    /// Last search result, or null when the postcode was empty or the request was still pending or
    /// had thrown. UpdateStockToggle rebuilds rows from it without a new request.
    /// </summary>
    private CollectInStoreResponse? _searchResponse;
    /// <summary>
    /// Storage key under which the last searched postcode is saved and restored.
    /// </summary>
    private const string LastSearchedLocationKey = "LastSearchedLocation";

    public CollectInStoreViewModel(ICollectInStoreEnquiryService enquiryService,
                                   ITranslationProvider translationProvider,
                                   ITinyMessengerHub messenger,
                                   IEssentials essentials,
                                   ICollectInStoreAccessibilityService collectInStoreAccessibilityService,
                                   IAnalyticsService analyticsService,
                                   IFirebaseStrings firebaseStrings,
                                   IKeyValueStorageService keyValueStorageService)
    {
        _enquiryService = enquiryService;
        _translationProvider = translationProvider;
        _collectInStoreAccessibilityService = collectInStoreAccessibilityService;
        _enquiryService = enquiryService;
        _messengerHub = messenger;
        _translationProvider = translationProvider;
        _essentials = essentials;
        _analyticsService = analyticsService;
        _firebaseStrings = firebaseStrings;
        _keyValueStorageService = keyValueStorageService;

        PostcodeEnteredCommand = new AsyncRelayCommand(UpdatePostcodeAsync);
        PostcodeEnteredCommand = new AsyncRelayCommand(UpdatePostcodeAsync);

        Rows = new ObservableCollection<StoreDetailsRow>();

        NotificationVisibility = false;

        // The restore is fire-and-forget, so Postcode may be assigned after the constructor
        // returns. A search started before then sees the earlier value.
        GetLastSearchedLocation();
        SubscribeMessages();
    }

    private void GetLastSearchedLocation()
    {
        GetLastSearchedLocationAsync().FireAndForget();
    }

    private async Task GetLastSearchedLocationAsync()
    {
        Postcode = await _keyValueStorageService.LocalGetAsync(LastSearchedLocationKey, string.Empty);
    }

    private void SubscribeMessages()
    {
        _collectInStoreItemAddedToBagMessageReceivedToken = _messengerHub
        .Subscribe<CollectInStoreItemAddedToBagMessage>(CollectInStoreItemAddedToBagMessageReceived);

        // An analytics message is published on each construction, together with the subscription.
        _messengerHub.Publish(new AnalyticsMessage("Stock Checker"));
    }

    /// <summary>
    /// Repeated calls do nothing, because the token is set to null after the first unsubscribe.
    /// </summary>
    public void UnsubscribeMessages()
    {
        if (_collectInStoreItemAddedToBagMessageReceivedToken is not null)
        {
            _messengerHub.Unsubscribe<CollectInStoreItemAddedToBagMessage>(_collectInStoreItemAddedToBagMessageReceivedToken);
            _collectInStoreItemAddedToBagMessageReceivedToken = null;
        }
    }

    private void ClearSearchResults()
    {
        NotificationTextBody = string.Empty;
        NotificationTextHeader = string.Empty;
        NotificationVisibility = false;
        Rows.Clear();
    }

    /// <summary>
    /// With an empty postcode, no request is made and the free-items text is shown instead of
    /// results. Otherwise the postcode is saved before the request, so it is kept even if the
    /// request fails. An exception from the service still resets IsLoading, then propagates past
    /// the analytics call and skips RefreshSearchResults.
    /// </summary>
    private async Task ExecuteSearchAsync()
    {
        if (string.IsNullOrEmpty(Postcode))
        {
            _searchResponse = null;
            FreeItemsTextVisibility = true;
            return;
        }

        IsLoading = true;
        FreeItemsTextVisibility = false;
        _searchResponse = null;
        await _keyValueStorageService.LocalInsertAsync<string>(LastSearchedLocationKey, Postcode);

        try
        {
            // The item key is a plain concatenation, e.g. "ABC" + "01" gives "ABC01".
            // ConvertToRows matches ItemOptionName against the same string.
            _searchResponse = await _enquiryService
            .GetCollectInStoreResponseAsync(ProductItemCode + ProductOptionNumber, Postcode);
        }
        finally
        {
            IsLoading = false;
        }

        _analyticsService.TrackCollectInStoreSearchEvent(_firebaseStrings, "search");
    }

    /// <summary>
    /// Rows are appended, not replaced, so callers clear them first, as UpdatePostcodeAsync and
    /// UpdateStockToggle do.
    /// </summary>
    private void RefreshSearchResults()
    {
        if (_searchResponse is null)
        {
            ShowUnavailableInfo();
            return;
        }

        // ToList forces the lazy ConvertToRows iterator once, so Count and the later ForEach use
        // the same rows.
        var rows = ConvertToRows(_searchResponse).ToList();
        if (rows.Count == 0)
        {
            ShowUnavailableInfo();
            return;
        }

        var translatedText = _translationProvider.Translate("Stores near *{0}* with stock availability of *{1}*, Size *{2}*");
        NotificationVisibility = false;
        // The three placeholders take Postcode, ProductName and ProductSize in that order.
        SummaryText = string.Format(translatedText, Postcode, ProductName, ProductSize);
        FreeItemsTextVisibility = false;
        SummaryTextVisibility = true;
        rows.ForEach(store => Rows.Add(store));
        UpdateAccessibility();
    }

    private void ShowUnavailableInfo()
    {
        // After an empty-postcode search FreeItemsTextVisibility is true, so the free-items text
        // stays and the unavailable notice remains hidden.
        NotificationVisibility = !FreeItemsTextVisibility;
        NotificationTextBody = _translationProvider.Translate("This item is not available in any stores local to you");
        SummaryTextVisibility = false;
    }

    public string ProductName { get; set; } = "";

    public string ProductItemCode { get; set; } = "";

    public string ProductOptionNumber { get; set; } = "";

    public string ProductSize { get; set; } = "";

    #region settings

    private bool _isLoading;
    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    private bool _accountRestricted;
    public bool AccountRestricted
    {
        get => _accountRestricted;
        set => SetProperty(ref _accountRestricted, value);
    }

    private bool _freeItemsTextVisibility = true;
    public bool FreeItemsTextVisibility
    {
        get => _freeItemsTextVisibility;
        set => SetProperty(ref _freeItemsTextVisibility, value);
    }

    private bool _notificationVisibility;
    public bool NotificationVisibility
    {
        get => _notificationVisibility;
        set => SetProperty(ref _notificationVisibility, value);
    }

    private bool _isNotificationError;
    public bool IsNotificationError
    {
        get => _isNotificationError;
        set => SetProperty(ref _isNotificationError, value);
    }

    private string _notificationTextHeader = "";
    public string NotificationTextHeader
    {
        get => _notificationTextHeader;
        set => SetProperty(ref _notificationTextHeader, value);
    }

    private string _notificationTextBody = "";
    public string NotificationTextBody
    {
        get => _notificationTextBody;
        set => SetProperty(ref _notificationTextBody, value);
    }

    private string _postcode;
    public string Postcode
    {
        get => _postcode;
        set => SetProperty(ref _postcode, value);
    }

    private string _summaryText = "";
    public string SummaryText
    {
        get => _summaryText;
        set => SetProperty(ref _summaryText, value);
    }

    private bool _summaryTextVisibility;
    public bool SummaryTextVisibility
    {
        get => _summaryTextVisibility;
        set => SetProperty(ref _summaryTextVisibility, value);
    }

    private bool _showStoresWithAvailableStock = true;
    public bool ShowStoresWithAvailableStock
    {
        get => _showStoresWithAvailableStock;
        // SetProperty's result is ignored, so UpdateStockToggle runs on every assignment, even
        // when the value is unchanged.
        set
        {
            SetProperty(ref _showStoresWithAvailableStock, value);
            UpdateStockToggle();
        }
    }

    public ObservableCollection<StoreDetailsRow> Rows { get; }

    public ISizeSelectorListener? SizeSelectorListener { get; set; }

    public ICommand PostcodeEnteredCommand { get; }
    #endregion

    /// <summary>
    /// Order matters: old rows and notices are cleared, the new response is fetched, then the rows
    /// are rebuilt from it.
    /// </summary>
    private async Task UpdatePostcodeAsync()
    {
        ClearSearchResults();
        await ExecuteSearchAsync();
        RefreshSearchResults();
    }

    /// <summary>
    /// Re-filters the cached response with the current toggle value and makes no network call. It
    /// does nothing when no postcode is set. Analytics is only tracked when the filter is switched
    /// on.
    /// </summary>
    private void UpdateStockToggle()
    {
        if (string.IsNullOrEmpty(Postcode))
        {
            return;
        }

        ClearSearchResults();
        RefreshSearchResults();
        if (ShowStoresWithAvailableStock)
        {
            _analyticsService.TrackCollectInStoreSearchEvent(_firebaseStrings, "available stock only | ON");
        }
    }

    /// <summary>
    /// Yields one row per branch of the matching item option. Options whose name differs from item
    /// code plus option number are skipped.
    /// </summary>
    private IEnumerable<StoreDetailsRow> ConvertToRows(CollectInStoreResponse response)
    {
        foreach(var item in response.ItemOptions)
        {
            if(item.ItemOptionName != ProductItemCode + ProductOptionNumber)
            {
                continue;
            }

            foreach (var branch in item.Branches)
            {
                // Only branches with exactly zero stock are skipped when the filter is on. The
                // row's availability flag is Stock > 0.
                if(ShowStoresWithAvailableStock && branch.Stock == 0)
                {
                    continue;
                }

                // Closing-soon branches show the "Collect tomorrow" text with OpeningTime. Others
                // show the "Open Today" text with CistOpeningMessage.
                var format = branch.IsClosingSoon
                    ? _translationProvider.Translate("Collect tomorrow from {0}")
                    : _translationProvider.Translate("Open Today {0}");

                var openingTimeFormatted = branch.IsClosingSoon
                                            ? string.Format(format, branch.BranchData.OpeningTime)
                                            : string.Format(format, branch.BranchData.CistOpeningMessage);

                var closingSoonText = _translationProvider.Translate("*Closing soon:* {0}");
                closingSoonText = string.Format(closingSoonText, openingTimeFormatted);

                // For example, "1 High St, Town" with postcode "AB1 2CD" becomes ["1 High St",
                // "Town", "AB1 2CD"]. StringSplitOptions.None keeps empty parts, so "a,,b" yields
                // an empty middle line.
                var address = branch.BranchData.BranchDisplayAddress.Split(",", StringSplitOptions.None).Select(x => x.Trim()).ToList();
                address.Add(branch.BranchData.BranchPostcode);

                yield return new StoreDetailsRow(
                    branch.BranchNumber,
                    AddCollectInStoreItemToBag,
                    branch.BranchData.BranchName,
                    branch.Stock > 0,
                    branch.IsClosingSoon,
                    openingTimeFormatted,
                    closingSoonText,
                    branch.BranchData.Distance,
                    address.ToArray()
                );
            }
        }
    }

    /// <summary>
    /// IsLoading stays true until CollectInStoreItemAddedToBagMessageReceived clears it.
    /// </summary>
    private void AddCollectInStoreItemToBag(string branchId)
    {
        IsLoading = true;
        SizeSelectorListener?.AddCollectInStoreItemToBag(branchId);
        _analyticsService.TrackCollectInStoreSearchEvent(_firebaseStrings, "Add To Cart");
    }

    /// <summary>
    /// Resets the CIST view
    /// </summary>
    public void ResetState()
    {
        // Postcode is emptied before the toggle is reset. The toggle setter's UpdateStockToggle
        // call therefore returns early instead of rebuilding rows from the cached response.
        Rows.Clear();
        FreeItemsTextVisibility = true;
        SummaryTextVisibility = false;
        NotificationVisibility = false;
        Postcode = string.Empty;
        ShowStoresWithAvailableStock = true;
    }

    /// <summary>
    /// On success the popup is closed through BeginInvokeOnMainThread. On failure the notification
    /// is updated directly. IsLoading is cleared in both cases.
    /// </summary>
    private void CollectInStoreItemAddedToBagMessageReceived(CollectInStoreItemAddedToBagMessage message)
    {
        if (!message.Success)
        {
            UpdateNotificationInterface(message);
        }
        else
        {
            _essentials.BeginInvokeOnMainThread(() => SizeSelectorListener?.ClosePopup(null));
        }
        IsLoading = false;
    }

    /// <summary>
    /// Matching is case-insensitive substring search, and the staff-permission check takes
    /// precedence. Any other response text leaves the header and body empty and visibility
    /// unchanged.
    /// </summary>
    private void UpdateNotificationInterface(CollectInStoreItemAddedToBagMessage message)
    {
        NotificationTextHeader = string.Empty;
        NotificationTextBody = string.Empty;
        if (message.BagAddedResponseMessage.Contains("CistStaffPermisssionError", StringComparison.OrdinalIgnoreCase))
        {
            NotificationTextHeader = _translationProvider.Translate("Staff Account Restricted") + Environment.NewLine + Environment.NewLine;
            NotificationTextBody = _translationProvider.Translate("Store Stock Check & Reserve is not currently available for staff accounts.");
            NotificationVisibility = true;
            // The staff notice is shown as informational, while the ineligible notice below is
            // flagged as an error.
            IsNotificationError = false;
        }
        else if (message.BagAddedResponseMessage.Contains("Ineligible", StringComparison.OrdinalIgnoreCase))
        {
            NotificationTextBody = _translationProvider.Translate("This product is ineligible for Store Stock Check & Reserve");
            NotificationVisibility = true;
            IsNotificationError = true;
        }
    }

    /// <summary>
    /// Runs after Rows is filled, so labels are computed for the rows just added.
    /// </summary>
    private void UpdateAccessibility()
    {
        _collectInStoreAccessibilityService.UpdateAccessibilityLabels(Rows);
    }
}
