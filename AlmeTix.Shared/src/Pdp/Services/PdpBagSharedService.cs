using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Services.Order;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp.Services
{
    /// <summary>
    /// The product page's bag actions: adds the active colour and option to the bag, and opens the
    /// bag or checkout, through the app's bag messages.
    /// </summary>
    public class PdpBagSharedService : ObservableObject, IBagSharedService
    {
        private readonly IPdpContext _context;
        private readonly ITinyMessengerHub _messengerHub;

        public PdpBagSharedService(IPdpContext context, ITinyMessengerHub messengerHub)
        {
            _context = context;
            _messengerHub = messengerHub;
            AddToBagCommand = new RelayCommand<object>(AddToBag);
            ViewBagCommand = new RelayCommand(() => _messengerHub.Publish(new ViewShoppingBagMessage(ActiveMobileShoppingBagItem)));
            CheckoutCommand = new RelayCommand(() => _messengerHub.Publish(new CheckoutMessage()));
            _context.PropertyChanged += OnContextPropertyChanged;
        }

        public bool IsAddToBagProcessing { get; private set; }
        public bool HasNewFreeGiftItem { get; private set; }
        public string FreeGiftTitle { get; private set; }
        public MobileShoppingBagItem ActiveMobileShoppingBagItem { get; private set; }
        public PersonalisedItem PersonalisedItem { get; private set; }
        public CustomisedItemEditType PersonalisedItemType => CustomisedItemEditType.None;
        public bool ShowPersonalisedItemCustomWebView => _context.IsPersonalised;
        public bool ShowFlowersNotice { get; private set; }
        public ICommand AddToBagCommand { get; }
        public ICommand ViewBagCommand { get; }
        public ICommand CheckoutCommand { get; }
        public bool EvoucherOptionIsRequired { get; set; }
        public bool EvoucherColorIsRequired { get; set; }
        public bool EvoucherRecipientIsRequired { get; set; }
        public bool GiftCardOptionIsRequired { get; set; }
        public bool GiftCardDeliveryIsRequired { get; set; }
        public bool GiftCardRecipientIsRequired { get; set; }

        /// <summary>
        /// An item goes in the bag once an option that is in stock is chosen.
        /// </summary>
        public bool IsAddToBagEnabled => _context.ActiveOption != null && _context.ActiveColor?.IsInStock != false;

        public bool CheckoutAvailable => true;
        public bool IsPersonalisedAddToBagCancelled { get; private set; }
        public bool IsAddItemFromUrlToBagProcessing { get; private set; }
        public MobileShoppingBagItem BagItemFromUrl { get; private set; }

        public void AddPersonalisedItemToBag(string json, string gatewayUrl, CustomItemModel customItemModel)
        {
            _messengerHub.Publish(new AddToBagMessage(customItemModel, true, SourceContextType.Pdp));
        }

        public void AddCollectInStoreItemToBag(string branchId)
        {
            _messengerHub.Publish(AddToBagMessage.ForCollectInStore(NewBagItem(), branchId));
        }

        public void UnsubscribePropertyChangedEvents()
        {
            _context.PropertyChanged -= OnContextPropertyChanged;
        }

        /// <summary>
        /// With no size chosen yet, the size selector is opened first, and the item goes in the bag
        /// once a size is chosen there. The side bag button over the images passes "true".
        /// </summary>
        private void AddToBag(object isSideAddToBagClicked)
        {
            if (_context.ActiveOption == null && _context.Options?.Count > 0)
            {
                _messengerHub.Publish(new LaunchSizeSelectorMessage(
                    option => _context.SelectOptionAsync(option).FireAndForget(),
                    _ => AddToBag(null),
                    Equals(isSideAddToBagClicked, "true"),
                    _context.HasSizeGuide,
                    _context.ItemName));
                return;
            }

            if (!IsAddToBagEnabled)
            {
                return;
            }

            if (_context.IsEvoucher)
            {
                _messengerHub.Publish(new AddToBagMessage(_context.ItemNumber, _context.ActiveOption.OptionNumber,
                    _context.EvoucherRecipientDetails, false, SourceContextType.Pdp));
                return;
            }

            _messengerHub.Publish(new AddToBagMessage(NewBagItem(), false, SourceContextType.Pdp));
        }

        private BagItem NewBagItem() => new BagItem
        {
            ItemNumber = _context.ItemNumber,
            OptionNumber = _context.ActiveOption?.OptionNumber,
            Quantity = 1
        };

        private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.ActiveOption) || e.PropertyName == nameof(IPdpContext.ActiveColor))
            {
                OnPropertyChanged(nameof(IsAddToBagEnabled));
            }
        }
    }
}
