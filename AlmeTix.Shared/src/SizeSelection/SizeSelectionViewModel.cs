/*
 * Drives a size-selection sheet by swapping CurrentItem between the size selector, sizing guide
 * and stock check & reserve pages. The two child view models are built once in the constructor.
 * The selector's callbacks route back into this class, and the collect-in-store model is refilled
 * from the selector's product data each time its page opens. LoadProduct is the entry point: it
 * loads the selector, then either opens stock check directly or fetches a sizing guide before
 * showing the selector.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using TinyMessenger;
using AlmeTix.Shared.CollectInStore;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.SizeSelector;
using AlmeTix.Shared.SizingGuide;

namespace AlmeTix.Shared.SizeSelection;

public class SizeSelectionViewModel : ObservableObject
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ITPCatalogueProvider _catalogueService;
    private readonly ITinyMessengerHub _messengerHub;
    private readonly IFeatureService _featureService;
    private readonly ITranslationProvider _translationProvider;
    private readonly SizeSelectorReducedViewModel _sizeSelectorViewModel;
    private readonly CollectInStoreViewModel _collectInStoreViewModel;
    private SizingGuideViewModel? _sizingGuideViewModel;
    private bool _isSizeGuideAvailable;
    private SizeSelectionPageItem _currentItem;

    /// <summary>
    /// Both flags are read once at construction, so later feature changes do not affect this
    /// instance.
    /// </summary>
    private bool IsLegacyIncluded { get; }
    private bool IsNewIncluded { get; }

    public SizeSelectionViewModel(
        IServiceProvider serviceProvider,
        ITPCatalogueProvider catalogueService,
        ITinyMessengerHub messengerHub,
        IFeatureService featureService,
        ITranslationProvider translationProvider)
    {
        _serviceProvider = serviceProvider;
        _catalogueService = catalogueService;
        _messengerHub = messengerHub;
        _featureService = featureService;
        _translationProvider = translationProvider;
        
        IsLegacyIncluded = _featureService.IsFeatureActive("LegacySizingGuide");
        IsNewIncluded = _featureService.IsFeatureActive("NewSizingGuide");
            
        DismissCommand = new RelayCommand(Dismiss);
            
        _sizeSelectorViewModel = serviceProvider.Construct<SizeSelectorReducedViewModel>();
        _collectInStoreViewModel = serviceProvider.Construct<CollectInStoreViewModel>();
        
        // These hooks let the selector open stock check with a back button that returns to the
        // selector, and clear stock-check state when the user picks another size.
        _sizeSelectorViewModel.StockCheckCommandAction = ShowStockCheckAndReserve;
        _sizeSelectorViewModel.ResetStockCheckStateOnSizeChanged = ResetStockCheckStateOnSizeChanged;
    }

    /// <summary>
    /// Shares one listener between both child view models; the constructor sets none, so this must
    /// be called separately.
    /// </summary>
    public void SetSizeSelectorListener(ISizeSelectorListener sizeSelectorListener)
    {
        _sizeSelectorViewModel.SizeSelectorListener = sizeSelectorListener;
        _collectInStoreViewModel.SizeSelectorListener = sizeSelectorListener;
    }
        
    /// <summary>
    /// Maps the two feature flags to a visibility: legacy only gives ShowLegacy, new only gives
    /// ShowNewDesign, and both give ShowBoth. With no guide, or with neither flag on, the result is
    /// ShowNone.
    /// </summary>
    public SizingGuideVisibility ShouldShowSizingGuideElement(bool hasSizingGuide)
    {
        if (hasSizingGuide)
        {
            if (IsLegacyIncluded && !IsNewIncluded)
            {
                return SizingGuideVisibility.ShowLegacy;
            }
            if (!IsLegacyIncluded && IsNewIncluded)
            {
                return SizingGuideVisibility.ShowNewDesign;
            }
            if (IsNewIncluded && IsLegacyIncluded)
            {
                return SizingGuideVisibility.ShowBoth;
            }
        }
        return SizingGuideVisibility.ShowNone;
    }

    public SizeSelectionPageItem CurrentItem
    {
        get => _currentItem;
        set => SetProperty(ref _currentItem, value);
    }

    public ICommand DismissCommand { get; }

    public void LoadProduct(
        bool isSaleEventItem,
        IReadOnlyList<ItemInfoOption> options,
        ItemInfoOption? selectedOption,
        string itemNumber,
        ClearanceItemInfoItem? clearanceItemInfoItem,
        SizingGuideVisibility sizingGuideVisibility,
        string productTitle,
        IFindSimilarItemContext? findSimilarItemContext)
    {
        // The selector is loaded first because the stock-check path below copies its title, item
        // number and selected option.
        _sizeSelectorViewModel.LoadProduct(isSaleEventItem, options, selectedOption, itemNumber, clearanceItemInfoItem, productTitle, findSimilarItemContext);

        // A single preselected option with the CollectInStore feature on skips size choice: the
        // stock check page opens alone and no sizing guide is fetched.
        if (options.Count == 1 && selectedOption != null && _featureService.IsFeatureActive("CollectInStore"))
        {
            ShowStockCheckAndReserveOnly();
            return;
        }

        // CurrentItem stays unset until the guide lookup finishes. If the lookup throws, the
        // size selector is shown without the sizing guide link.
        UpdateSizingGuide(itemNumber).FireAndForget();
    }
        
    /// <summary>
    /// Both the success and failure paths end in ShowSizeSelector, so the selector appears once the
    /// lookup settles; a null or invalid guide just leaves the link text empty.
    /// </summary>
    private async Task UpdateSizingGuide(string itemCode)
    {
        try
        {
            var sizingGuide = await _catalogueService.GetSizingGuide(itemCode);
            _isSizeGuideAvailable = sizingGuide?.Valid ?? false;
            if (_isSizeGuideAvailable)
            {
                _sizingGuideViewModel = _serviceProvider.Construct<SizingGuideViewModel>();
                _sizingGuideViewModel.InitializeSizingGuide(sizingGuide, itemCode);
            }
            ShowSizeSelector();
        }
        catch (Exception)
        {
            _isSizeGuideAvailable = false;
            ShowSizeSelector();
        }
    }

    private void ShowSizeSelector()
    {
        CurrentItem = new SizeSelectionPageItem
        {
            Title = _translationProvider.Translate("Choose Size"),
            LinkText = _isSizeGuideAvailable ? _translationProvider.Translate("View Sizing Guide") : string.Empty,
            LinkCommand = new RelayCommand(ShowSizingGuide),
            ViewModel = _sizeSelectorViewModel,
        };
    }

    /// <summary>
    /// Shows the guide page with both back and link returning to the selector; it relies on
    /// _sizingGuideViewModel having been set by a valid lookup.
    /// </summary>
    private void ShowSizingGuide()
    {
        CurrentItem = new SizeSelectionPageItem
        {
            BackCommand = new RelayCommand(ShowSizeSelector),
            Title = _translationProvider.Translate("Sizing Guide"),
            LinkText = _translationProvider.Translate("Choose Size"),
            LinkCommand = new RelayCommand(ShowSizeSelector),
            ViewModel = _sizingGuideViewModel,
        };
    }

    private void ShowStockCheckAndReserve()
    {
        ShowStockCheckAndReserve(ShowSizeSelector);
    }

    /// <summary>
    /// Copies the selector's current product into the collect-in-store model before showing it;
    /// with no size selected, option number and size become empty strings. back decides where the
    /// back button goes, while the link always returns to the selector.
    /// </summary>
    private void ShowStockCheckAndReserve(Action back)
    {
        _collectInStoreViewModel.ProductName = _sizeSelectorViewModel.ProductTitle;
        _collectInStoreViewModel.ProductItemCode = _sizeSelectorViewModel.ItemNumber;
        _collectInStoreViewModel.ProductOptionNumber = _sizeSelectorViewModel.SelectedSizeOption?.OptionNumber ?? string.Empty;
        _collectInStoreViewModel.ProductSize = _sizeSelectorViewModel.SelectedSizeOption?.Text ?? string.Empty;
        CurrentItem = new SizeSelectionPageItem
        {
            BackCommand = new RelayCommand(back),
            Title = _translationProvider.Translate("Stock Check & Reserve"),
            LinkText = _translationProvider.Translate("Choose Size"),
            LinkCommand = new RelayCommand(ShowSizeSelector),
            ViewModel = _collectInStoreViewModel,
        };
    }

    /// <summary>
    /// Makes the same copy as the overload above, but the page has no back or link command, since
    /// this is reached only from the single-option path in LoadProduct.
    /// </summary>
    private void ShowStockCheckAndReserveOnly()
    {
        _collectInStoreViewModel.ProductName = _sizeSelectorViewModel.ProductTitle;
        _collectInStoreViewModel.ProductItemCode = _sizeSelectorViewModel.ItemNumber;
        _collectInStoreViewModel.ProductOptionNumber = _sizeSelectorViewModel.SelectedSizeOption?.OptionNumber ?? string.Empty;
        _collectInStoreViewModel.ProductSize = _sizeSelectorViewModel.SelectedSizeOption?.Text ?? string.Empty;
        CurrentItem = new SizeSelectionPageItem
        {
            Title = _translationProvider.Translate("Stock Check & Reserve"),
            ViewModel = _collectInStoreViewModel,
        };
    }

    /// <summary>
    /// Publishes the dismiss message with a null argument, then unsubscribes the collect-in-store
    /// model from its messages.
    /// </summary>
    private void Dismiss()
    {
        _messengerHub.Publish(new DismissSizeSelectionMessage(null));
        _collectInStoreViewModel.UnsubscribeMessages();
    }

    /// <summary>
    /// Resets stock check only when a size was recorded and the new one differs ignoring case. A
    /// recorded M with a new m keeps the state, while a new L resets it; an empty recorded size
    /// never resets.
    /// </summary>
    private void ResetStockCheckStateOnSizeChanged(string size)
    {
        if (!string.IsNullOrEmpty(_collectInStoreViewModel.ProductSize))
        {
            if (!size.Equals(_collectInStoreViewModel.ProductSize, StringComparison.OrdinalIgnoreCase))
            {
                _collectInStoreViewModel.ResetState();
            }
        }
    }
}
