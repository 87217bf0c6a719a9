/*
 * Keeps the sale-event bag as item view models and mirrors it into the client session's
 * SaleEventSessionBag. GetShoppingBagAsync is the one refresh path: it returns early without a
 * stored account number, otherwise it fetches the bag, sorts it, builds view models and, when the
 * session has a base bag, writes a session bag. AddSaleItemToBagAsync posts an item and then
 * refreshes, so the AddedToBagMessage it publishes reads the updated session bag. Removing or
 * updating an item only posts to the service, and the caller must refresh afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.Interfaces;
using BagItem = AlmeTix.Shared.Services.Order.BagItem;

namespace AlmeTix.Shared.SaleEvent.Order
{
    public class SaleEventShoppingBagViewModel
    {
        private readonly ISaleEventOrderService _saleEventOrderService;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly ITranslationProvider _translationProvider;
        private readonly IClientSession _clientSession;
        private readonly IKeyValueStorageService _keyValueStorageService;
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Null until a fetch sets it. An empty list after the service returns null, and null again
        /// when the response has a null BasketItems.
        /// </summary>
        public IReadOnlyList<IShoppingBagItemViewModel> SaleEventBagItems { get; private set; }

        public SaleEventShoppingBagViewModel(
            ISaleEventOrderService saleEventOrderService,
            ITinyMessengerHub messagengerHub,
            ITranslationProvider translationProvider,
            IClientSession clientSession,
            IKeyValueStorageService keyValueStorageService,
            IServiceProvider serviceProvider)
        {
            _saleEventOrderService = saleEventOrderService;
            _messengerHub = messagengerHub;
            _translationProvider = translationProvider;
            _clientSession = clientSession;
            _keyValueStorageService = keyValueStorageService;
            _serviceProvider = serviceProvider;
        }

        public async Task GetShoppingBagAsync()
        {
            // A missing or empty "accountNumber" entry leaves SaleEventBagItems and the session
            // bag exactly as they were.
            var accNumber = await _keyValueStorageService.LocalGetAsync<string>("accountNumber", string.Empty);
            if(string.IsNullOrEmpty(accNumber))
            {
                return;
            }
            
            var ssbResponse = await _saleEventOrderService.GetShoppingBagAsync();

            // NULL INDICATES THAT THE USER HAS NOT AUTHORIZED (LOGGED IN) FOR THE SALE EVENT; NO NEED TO RETRIEVE THEIR BAG
            if (ssbResponse == null)
            {
                SaleEventBagItems = new List<IShoppingBagItemViewModel>();
                // FALLBACK ON BASE SESSION
                if (_clientSession.CurrentSession?.Bag is not null)
                {
                    // Copies the name and currency from the base bag but zeroes the totals.
                    // Because SaleEventBagItems was just set to an empty list, Items comes out
                    // empty.
                    _clientSession.CurrentSession.SaleEventSessionBag = new SessionBag()
                    {
                        Name = _clientSession.CurrentSession.Bag.Name,
                        Currency = _clientSession.CurrentSession.Bag.Currency,
                        CurrencySymbol = _clientSession.CurrentSession.Bag.CurrencySymbol,
                        FinalOrderValue = 0.0,
                        ItemCount = 0,
                        Items = SaleEventBagItems?.Select(sebi => sebi.BagItem).ToList() ?? new List<MobileShoppingBagItem>(),
                    };
                }
                return;
            }

            if (ssbResponse.BasketItems?.Count > 0)
            {
                // Sorts ascending by ItemId, so SaleEventBagItems and the session bag's Items
                // follow that order.
                ssbResponse.BasketItems = ssbResponse.BasketItems.OrderBy(x => x.ItemId).ToList();
            }

            // Each view model comes from the service provider, then its BagItem and edit state are
            // filled from the basket line.
            SaleEventBagItems = ssbResponse.BasketItems?.ConvertAll<IShoppingBagItemViewModel>(i =>
            {
                var item = _serviceProvider.Construct<ShoppingBagItemViewModel>();

                item.BagItem = new MobileShoppingBagItem
                {
                    ItemID = i.ItemId,
                    ItemNumber = i.ItemNumber,
                    OptionNo = i.SizeCode,
                    Price = i.Price.ToString(),
                    Quantity = i.Quantity,
                    IsDiscount = false,
                    StockMessage = i.FriendlyStockMessage,
                    StockStatus = i.FriendlyStockMessage?.Replace(" ", "") ?? string.Empty,
                    Description = i.ItemDescription,
                    SizeDescription = _clientSession.IsSaleEventMode ? i.ItemOptions?.Find(o => o.OptionNumber == i.OptionNumber)?.OptionDescription ?? i.SizeCode : i.SizeCode,
                    IsSalePrice = true,
                    Image = FixSofaImageUrl(i.ImageURL)
                };

                item.Editing = false;
                item.SelectedOptionNumber = i.SizeCode;
                item.SelectedQuantity = i.Quantity;
                // Range(1, 9) gives the quantities 1 through 9.
                item.AvailableQuantities = Enumerable.Range(1, 9).ToArray();
                // Each option is shown by its description, and its SizeCode serves as the
                // selectable option number.
                item.AvailableOptions = i.ItemOptions?.ConvertAll(io => new ItemInfoOption
                {
                    Name = io.OptionDescription,
                    OptionNumber = io.SizeCode
                }) ?? new List<ItemInfoOption>();
                item.Currency = _clientSession.ContentConfig?.Currency?.Symbol;
                return item;
            });
            if(_clientSession.CurrentSession?.Bag is not null)
            {
                _clientSession.CurrentSession.SaleEventSessionBag = new SessionBag()
                {
                    Name = _clientSession.CurrentSession.Bag.Name,
                    Currency = _clientSession.CurrentSession.Bag.Currency,
                    CurrencySymbol = _clientSession.CurrentSession.Bag.CurrencySymbol,
                    FinalOrderValue = (double)(ssbResponse.BasketItems?.Where(bi => (int)bi.StockStatus != 3).Sum(bi => bi.Price * bi.Quantity) ?? decimal.Zero),
                    ItemCount = ssbResponse.BasketItems?.Where(bi => (int)bi.StockStatus != 3).Sum(bi => bi.Quantity) ?? 0,
                    Items = SaleEventBagItems?.Select(sebi => sebi.BagItem).ToList() ?? new List<MobileShoppingBagItem>(),
                };
            }
        }

        /// <summary>
        /// When the file name after the last slash is exactly 12 characters and ends in ".jpg" (any
        /// case), a hyphen is inserted after its sixth character. For example, ".../123456AB.jpg"
        /// becomes ".../123456-AB.jpg". Every other URL is returned unchanged.
        /// </summary>
        private static string FixSofaImageUrl(string imageUrl)
        {
            var lastSlash = imageUrl.LastIndexOf('/');
            if(lastSlash > -1)
            {
                var filename = imageUrl.AsSpan()[(lastSlash + 1)..];
                if(filename.Length == 12 && filename.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase))
                {
                    return imageUrl.Insert(lastSlash + 1 + 6, "-");
                }
            }
            return imageUrl;
        }

        public async Task AddSaleItemToBagAsync(
            string itemNumber,
            string itemSize,
            Action onComplete)
        {
            // Hyphens are stripped before sending, so "12-345" is sent as "12345".
            itemNumber = itemNumber.Replace("-", "");
            await _saleEventOrderService.AddSingleItemToBagAsync(
                new SaleEventAddItemToBagRequest
                {
                    ItemNumber = itemNumber,
                    ItemSize = itemSize
                });
            // The bag must be refreshed before the callback and the message, because both rely on
            // the updated session bag.
            await GetShoppingBagAsync();
            onComplete?.Invoke();

            // The message lists the items in the session bag, or no items when there is no session
            // or no session bag.
            _messengerHub.PublishAsync(
                new AddedToBagMessage(
                    true,
                    _clientSession.CurrentSession?.SaleEventSessionBag?.Items?.ToList()?.ConvertAll(bi => new BagItem
                    {
                        ItemName = bi.Description,
                        ItemNumber = bi.ItemNumber,
                        OptionNumber = bi.OptionNo,
                        Quantity = bi.Quantity
                    }) ?? Enumerable.Empty<BagItem>(),
                    SourceContextType.SaleEvent));
        }

        /// <summary>
        /// Removal is sent as an update with size and quantity "0" and IsUpateRequest false.
        /// SaleEventBagItems is not refreshed here.
        /// </summary>
        public async Task RemoveSaleItemFromBag(string itemBagPosition)
        {
            await _saleEventOrderService.UpdateBagAsync(new SaleEventBagUpdateRequest
            {
                ItemId = itemBagPosition,
                ItemSize = "0",
                Quantity = "0",
                IsUpateRequest = false,
                ItemNumber = string.Empty
            });
        }

        /// <summary>
        /// Sends the new size and quantity with IsUpateRequest true, without refreshing the bag.
        /// </summary>
        public async Task UpdateItemSizeOrQuantityAsync(
            string itemBagPosition,
            string itemSize,
            string itemNumber,
            string quantity)
        {
            await _saleEventOrderService.UpdateBagAsync(
                new SaleEventBagUpdateRequest
                {
                    ItemId = itemBagPosition,
                    ItemNumber = itemNumber,
                    ItemSize = itemSize,
                    Quantity = quantity,
                    IsUpateRequest = true
                });
        }
    }
}
