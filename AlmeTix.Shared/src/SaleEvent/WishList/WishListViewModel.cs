/*
 * View model for the sale-event wish list screen: it loads the list from the wish list service and
 * replaces the whole collection whenever the service reports a change. Adding to the bag goes
 * through the messenger: AddToBag publishes an AddToBagMessage and remembers the item, and
 * AddedToBagMessageReceived later finds the matching bag item, builds the add-to-bag notification
 * and clears the processing flags. An item with no chosen size first opens the size selector,
 * whose callbacks store the chosen option and then retry AddToBag. Add to bag is enabled only
 * while the current sale event slot is an active shopping slot, and that is re-checked whenever a
 * status change message arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TinyMessenger;
using AlmeTix.Shared.AddToBagNotification;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.SizeSelection;
using AlmeTix.Shared.ViewModels;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using System.Linq;
using System.Globalization;
using AlmeTix.Shared.Helpers;

namespace AlmeTix.Shared.SaleEvent.WishList
{
    public class WishListViewModel : BaseViewModel, IOverrideStyle, IHasScreenName
    {
        /// <summary>
        /// Backs AddToBagCanExecute; it is set only in RefreshSaleEventSlotActive.
        /// </summary>
        private bool _addToBagCanExecute;
        private AddToBagNotificationDetails _addToBagNotification;
        private RelayCommand<WishListItem> _addToBagCommand;
        /// <summary>
        /// The wish list item whose add-to-bag request is waiting for a reply. AddToBag sets it,
        /// and it is cleared on failure or once its bag item is found. A second AddToBag before the
        /// reply overwrites it.
        /// </summary>
        private WishListItem _addedItem;
        /// <summary>
        /// The last bag item matched to an add request; ViewBag passes it on, or passes an empty
        /// item if nothing has matched yet.
        /// </summary>
        private MobileShoppingBagItem _addedBagItem;
        private readonly IWishListService _wishListService;
        private readonly ITinyMessengerHub _messenger;
        private readonly IAdminService _adminService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IClientSession _clientSession;
        private readonly IAppValueProvider _valueProvider;
        private readonly ITranslationProvider _translationProvider;
        private readonly IEssentials _essentials;

        private ObservableCollection<WishListItem> _wishList = new ObservableCollection<WishListItem>();
        public ObservableCollection<WishListItem> WishList
        {
            get => _wishList;
            private set
            {
                // The setter replaces the collection and then raises HeaderCountText, because the
                // header reads the collection's count.
                SetProperty(ref _wishList, value);
                OnPropertyChanged(nameof(HeaderCountText));
            }
        }

        private bool AddToBagCanExecute
        {
            get => _addToBagCanExecute;
            set
            {
                SetProperty(ref _addToBagCanExecute, value);
                // Makes the cached AddToBagCommand re-query its canExecute. The null check covers
                // the time before AddToBagCommand is first read and the command is created.
                _addToBagCommand?.NotifyCanExecuteChanged();
            }
        }

        public AddToBagNotificationDetails AddToBagNotification
        {
            get => _addToBagNotification;
            set => SetProperty(ref _addToBagNotification, value);
        }

        /// <summary>
        /// This command and the next three are built anew on each read, unlike AddToBagCommand,
        /// which is cached.
        /// </summary>
        public ICommand SelectSizeCommand => new RelayCommand<WishListItem>(SelectSize);

        public ICommand RemoveFromWishListCommand => new RelayCommand<WishListItem>(RemoveItemFromWishList);

        public ICommand ViewBagCommand => new RelayCommand(ViewBag);

        public ICommand CheckoutCommand => new RelayCommand(GoToCheckout);

        /// <summary>
        /// Cached so that the instance bound by the UI is the one that NotifyCanExecuteChanged
        /// reaches; canExecute just returns AddToBagCanExecute.
        /// </summary>
        public ICommand AddToBagCommand => _addToBagCommand ?? (_addToBagCommand = new RelayCommand<WishListItem>(wishlist => this.AddToBag(wishlist), wishlist => AddToBagCanExecute));

        /// <summary>
        /// Falls back to "Event" when the admin service has no branding name.
        /// </summary>
        public string EventName => _adminService.SaleEventBrandingName ?? "Event";

        /// <summary>
        /// Count shown against the fixed figure 150: for example, 12 items give "(12/150)".
        /// </summary>
        public string HeaderCountText => $"({WishList.Count}/{150})";

        /// <summary>
        /// The English text is the translation key; the translated template is then filled with
        /// EventName at {0}.
        /// </summary>
        public string HeaderText => string.Format(_translationProvider.Translate("Your {0} Favourites."), EventName);

        public string SubHeaderText => string.Format(_translationProvider.Translate("Add items to your {0} favourites during preview; once the sale starts, you can only add items straight to your bag."), EventName);

        public string EmptyListText => string.Format(_translationProvider.Translate("You currently have no saved {0} items."), EventName);

        public bool IsOverridden => true;

        public string PrimaryColor => null;

        public string ContrastColor => null;

        string IHasScreenName.ScreenName => "Sales WishList";

        /// <summary>
        /// Subscribes to add-to-bag results, sale status changes and the service's WishListChanged
        /// event, so replies and changes reach this instance from construction on.
        /// </summary>
        public WishListViewModel(IWishListService wishListService,
                                 ITinyMessengerHub messenger,
                                 IAdminService adminService,
                                 IAnalyticsService analyticsService,
                                 IClientSession clientSession,
                                 IAppValueProvider valueProvider,
                                 ITranslationProvider translationProvider,
                                 IEssentials essentials)
        {
            _wishListService = wishListService;
            _adminService = adminService;
            _analyticsService = analyticsService;
            _clientSession = clientSession;
            _valueProvider = valueProvider;
            _translationProvider = translationProvider;
            _messenger = messenger;
            _essentials = essentials;

            _messenger.Subscribe<AddedToBagMessage>(AddedToBagMessageReceived);
            _messenger.Subscribe<SaleEventStatusChangedMessage>(SaleEventStatusChangedMessageReceived);
            _wishListService.WishListChanged += WishListService_WishListChanged;
        }

        /// <summary>
        /// Runs base initialisation first, then loads the list, then sets whether add to bag is
        /// enabled for the current slot status.
        /// </summary>
        public override async Task InitAsync()
        {
            await base.InitAsync();

            var wishList = await _wishListService.RetrieveWishListAsync();
            WishList = new ObservableCollection<WishListItem>(wishList);
            RefreshSaleEventSlotActive();
        }

        private void WishListService_WishListChanged(object sender, WishListChangedEventArgs e)
        {
            // Runs the reload without awaiting it, so the event handler returns at once.
            RefreshWishListAsync().FireAndForget();
        }

        private void SaleEventStatusChangedMessageReceived(SaleEventStatusChangedMessage message)
        {
            RefreshSaleEventSlotActive();
        }

        private void RefreshSaleEventSlotActive()
        {
            // Posted to the main thread because the setter raises property change and can-execute
            // notifications that bound controls react to.
            _essentials.BeginInvokeOnMainThread(() =>
            {
                AddToBagCanExecute = _adminService.CurrentSaleEventSlotStatus == SaleEventSlotStatus.ActiveShoppingSlot;
            });
        }

        /// <summary>
        /// Reloads from the service and swaps in a new collection rather than merging into the old
        /// one.
        /// </summary>
        public async Task RefreshWishListAsync()
        {
            var wishList = await _wishListService.RetrieveWishListAsync();
            WishList = new ObservableCollection<WishListItem>(wishList);
        }

        private void RemoveItemFromWishList(WishListItem wishListItem)
        {
            RemoveItemFromWishListAsync(wishListItem).FireAndForget();
        }

        private async Task RemoveItemFromWishListAsync(WishListItem wishListItem)
        {
            // The item is removed from the shown list before the service call. If RemoveItemAsync
            // throws, the item stays gone from the screen and no analytics event is sent.
            WishList.Remove(wishListItem);
            await _wishListService.RemoveItemAsync(wishListItem);
            SendActionEventToFirebase(wishListItem.ItemNumber, "remove_from_wishlist");
        }

        private void AddToBag(WishListItem wishListItem)
        {
            // Without a chosen option the size selector opens instead; its click callback calls
            // AddToBag again once a size has been set.
            if (wishListItem.ActiveOption is null)
            {
                SelectSize(wishListItem);
                return;
            }

            // This flag stays set until the reply arrives, when UpdateIsAddToBagProcessing clears
            // it on every item.
            wishListItem.IsAddToBagProcessing = true;
            _addedItem = wishListItem;

            SendActionEventToFirebase(wishListItem.ItemNumber, "add_to_bag");

            var bagItem = CreateBagItem(wishListItem);
            // The sale event name is empty when there is no current sale event.
            var parameters =
                new Dictionary<string, string>
                {
                    { "item_sale_event", _adminService.CurrentSaleEvent?.AnalyticsName ?? "" },
                    { "origin", "sales wishlist" },
                    { "sale_status", _adminService.CurrentSaleEventSlotStatus.SaleStatusAnalyticsName() }
                };
            // The bag is not opened. The outcome comes back as an AddedToBagMessage, handled in
            // AddedToBagMessageReceived.
            var addToBagMessage = new AddToBagMessage(bagItem, openShoppingBag: false, SourceContextType.SaleEvent, parameters);
            _messenger.PublishAsync(addToBagMessage);
        }

        /// <summary>
        /// Event handler for when an item is added to bag.
        /// </summary>
        private void AddedToBagMessageReceived(AddedToBagMessage message)
        {
            // On failure all processing flags are cleared and an unavailable event is logged for
            // the pending item (an empty item number if none), then the pending item is forgotten.
            if (!message.Success)
            {
                UpdateIsAddToBagProcessing();
                SendActionEventToFirebase(_addedItem?.ItemNumber ?? string.Empty, "wishlist_item_unavailable");
                _addedItem = null;
                return;
            }
            // A success with no pending item only clears the flags.
            if (_addedItem is null)
            {
                UpdateIsAddToBagProcessing();
                return;
            }

            // Find new item in bag
            var bagItems = _clientSession.CurrentSession?.SaleEventSessionBag.Items;
            // The bag item matches when its item number equals the pending item's under
            // ItemCodeComparer.Default, and its option number equals the active option's
            // SaleEventOptionSizeCode in sale event mode, or its OptionNumber otherwise.
            _addedBagItem = bagItems?.FirstOrDefault(bi =>
                                     bi is not null &&
                                     ItemCodeComparer.Default.Equals(bi.ItemNumber, _addedItem?.ItemNumber) &&
                                     (_clientSession.IsSaleEventMode ? bi.OptionNo == _addedItem.ActiveOption?.SaleEventOptionSizeCode :
                                                                       bi.OptionNo == _addedItem.ActiveOption?.OptionNumber));
            // The pending item is forgotten only when a match is found. The notification is then
            // built from the bag item, and a stock status that parses, ignoring case, as SoldOut
            // is logged as unavailable.
            if (_addedBagItem is not null)
            {
                _addedItem = null;
                AddToBagNotification = _addedBagItem.GenerateAddToBagNotification(_valueProvider, _clientSession);
                if (Enum.TryParse(_addedBagItem.StockStatus, ignoreCase: true, out StockStatus stockStatus) && stockStatus == StockStatus.SoldOut)
                {
                    SendActionEventToFirebase(_addedBagItem.ItemNumber ?? string.Empty, "wishlist_item_unavailable");
                }
            }

            // Runs whether or not a match was found.
            UpdateIsAddToBagProcessing();
        }

        private void ViewBag()
        {
            _analyticsService.SendEventToFirebase("SALE_wishlist", "wishlist_view_bag", "opened");
            // Falls back to a new empty bag item when no add has matched yet.
            var viewShoppingBag = new ViewShoppingBagMessage(_addedBagItem ?? new MobileShoppingBagItem());
            _messenger.PublishAsync(viewShoppingBag);
        }

        private void GoToCheckout()
        {
            _analyticsService.SendEventToFirebase("SALE_wishlist", "wishlist_start_checkout", "opened");
            var goToBagMessage = new CheckoutMessage();
            _messenger.PublishAsync(goToBagMessage);
        }

        private void SelectSize(WishListItem wishListItem)
        {
            // Both local functions capture the item. sizeSelected stores the chosen option, so
            // when clickOption calls AddToBag the option is no longer null and the item goes to
            // the bag.
            void sizeSelected(ItemInfoOption selectedSize) => SetActiveOption(wishListItem, selectedSize);
            void clickOption(LaunchSizeSelectorMessage.AddToBagOptions addToBagOptions) => AddToBag(wishListItem);

            var message = new LaunchSizeSelectorMessage(sizeSelected, clickOption, isSideAddToBagClicked: false, hasSizeGuide: false, wishListItem.Name, productItemInfoOptions: wishListItem.ItemOptions);
            _messenger.PublishAsync(message);
            SendActionEventToFirebase(wishListItem.ItemNumber, "size_selector_open");
        }

        private void SetActiveOption(WishListItem wishListItem, ItemInfoOption activeOption)
        {
            // Sets the option on the item and on its option set, so AddToBag and the size selector
            // see the same choice.
            wishListItem.ActiveOption = activeOption;
            wishListItem.ItemOptions.ActiveOption = activeOption;
        }

        private void UpdateIsAddToBagProcessing()
        {
            // Every item is reset, not only the pending one, so any single reply clears all
            // spinners.
            foreach (var wishListItem in WishList)
            {
                wishListItem.IsAddToBagProcessing = false;
            }
        }

        private void SendActionEventToFirebase(string itemNumber, string action)
        {
            // All wish list actions are logged under "SALE_wishlist" with the item number and
            // action name.
            _analyticsService.SendEventToFirebase("SALE_wishlist",
                                                      new Dictionary<object, object>
                                                      {
                                                          ["item"] = itemNumber,
                                                          ["action"] = action
                                                      });
        }

        private BagItem CreateBagItem(WishListItem wishListItem)
        {
            // The parse result is ignored, so a null or unparsable price gives 0. The invariant
            // culture reads "19.99" as 19.99 whatever the device culture.
            double.TryParse(wishListItem.RawPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out double price);

            // Always one unit. The option number is the sale event size code, or empty when the
            // active option or its code is null.
            return new BagItem
            {
                ItemName = wishListItem.Name,
                ItemNumber = wishListItem.ItemNumber,
                Brand = wishListItem.Brand,
                ItemVariant = wishListItem.ItemVariant,
                OptionNumber = wishListItem.ActiveOption?.SaleEventOptionSizeCode ?? string.Empty,
                Price = price,
                Quantity = 1,
            };
        }
    }
}
