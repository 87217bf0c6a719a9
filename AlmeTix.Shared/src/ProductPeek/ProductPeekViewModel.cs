using AlmeTix.Shared.Core;
using System;
using System.Windows.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.ProductPeek
{
    /// <summary>
    /// The product peek popup (a long press on a product): which item it shows, where it was
    /// opened from, and the close command the platform dialog gives it.
    /// </summary>
    public class ProductPeekViewModel : BaseViewModel, IHasTitle
    {
        private bool _isClosing;

        public ProductPeekViewModel(string itemNumber, Action<BagItem> itemAddedToBagAction, SourceContextType source, SearchType searchType,
            IAppValueProvider valueProvider)
        {
            ItemNumber = itemNumber;
            ItemAddedToBagAction = itemAddedToBagAction;
            Source = source;
            SearchType = searchType;
            ImageCarouselConfig = valueProvider.PdpImageCarouselViewConfig;
        }

        public string ItemNumber { get; }

        // The peek is a popup over the list; the container fragment shows no title for it.
        public string Title => string.Empty;

        public Action<BagItem> ItemAddedToBagAction { get; }

        public SourceContextType Source { get; }

        public SearchType SearchType { get; }

        public ImageCarouselConfig ImageCarouselConfig { get; }

        public ICommand CloseCommand { get; set; }

        public bool IsClosing
        {
            get => _isClosing;
            set => SetProperty(ref _isClosing, value);
        }
    }
}
