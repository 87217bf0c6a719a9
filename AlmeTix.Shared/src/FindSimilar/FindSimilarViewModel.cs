using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Syte;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.FindSimilar
{
    /// <summary>
    /// The find similar results page: items like a product (or like a chosen area of a photo) from
    /// the find similar service, with their count; a tapped tile opens its product.
    /// </summary>
    public class FindSimilarViewModel : BaseViewModel, IPlpCanGoToPdp
    {
        private readonly IFindSimilarService _findSimilarService;
        private readonly ITranslationProvider _translationProvider;
        private readonly ITinyMessengerHub _messengerHub;
        private IReadOnlyList<BasePlpItem> _products = Array.Empty<BasePlpItem>();
        private string _itemCountText;
        private bool _isLoading;

        public FindSimilarViewModel(IFindSimilarService findSimilarService, ITranslationProvider translationProvider, ITinyMessengerHub messengerHub)
        {
            _findSimilarService = findSimilarService;
            _translationProvider = translationProvider;
            _messengerHub = messengerHub;
            GoToPdpCommand = new RelayCommand<object>(GoToPdp);
        }

        public ICommand GoToPdpCommand { get; }

        public IReadOnlyList<BasePlpItem> Products
        {
            get => _products;
            private set => SetProperty(ref _products, value);
        }

        public string ItemCountText
        {
            get => _itemCountText;
            private set => SetProperty(ref _itemCountText, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            private set => SetProperty(ref _isLoading, value);
        }

        /// <summary>
        /// Items similar to the product; with a size, only those available in it.
        /// </summary>
        public void LoadProducts(string itemCode, string imageUrl, FindSimilarSize size)
        {
            LoadAsync(() => size is null
                ? _findSimilarService.FindSimilarItemsAsync(itemCode, imageUrl)
                : _findSimilarService.FindSimilarItemsToSizeAsync(itemCode, imageUrl, size)).FireAndForget();
        }

        public void LoadProducts(SyteVisualSearchObject visualSearchObject)
        {
            LoadAsync(() => _findSimilarService.GetVisualSearchResultsAsync(visualSearchObject)).FireAndForget();
        }

        /// <summary>
        /// A tile passes the colour it shows, or itself.
        /// </summary>
        private void GoToPdp(object parameter)
        {
            var tile = Products.OfType<DefaultPlpItem>().FirstOrDefault(p => ReferenceEquals(p, parameter) || (parameter is PlpItemColor color && p.Colors.Contains(color)));
            if (tile != null)
            {
                _messengerHub.PublishAsync(new ProductSelectedMessage(SourceContextType.ImageSearch, tile.ItemNumber));
            }
        }

        private async Task LoadAsync(Func<Task<IReadOnlyList<BasePlpItem>>> load)
        {
            IsLoading = true;
            try
            {
                Products = await load() ?? Array.Empty<BasePlpItem>();
                ItemCountText = Products.Count > 0
                    ? _translationProvider.Translate(Products.Count.ToString(), "{0} Items", "1 Item", "No Items")
                    : _translationProvider.Translate("No Items");
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
