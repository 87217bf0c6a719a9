/*
 * Wraps one shopping-bag line for an edit screen. It holds the chosen option and quantity, the
 * quantity choices derived from the item's maximum, and an option list fetched from the catalogue
 * on demand. Building from an item chains to the parameterless constructor, which resolves every
 * dependency from Ioc.Default before the item fields are copied. LoadAvailableOptions first
 * requires application cookies from the tracking service, then picks a linked-item or plain option
 * lookup. AvailableOptionsLoading marks a lookup in progress, and SendFirebaseDoneEditingEvent
 * reports the edited item to analytics.
 */
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Order;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.ViewModels.Interfaces;
using AlmeTix.Shared.Extensions;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;

namespace AlmeTix.Shared.ViewModels
{
    public class ShoppingBagItemViewModel : BaseViewModel, IShoppingBagItemViewModel
    {
        private readonly IClientSession _clientSession;
        private readonly IFirebaseStrings _firebaseStrings;
        private readonly ITPCatalogueProvider _catalogueProvider;
        private readonly IItemCodeFormatProvider _itemCodeFormatProvider;
        private readonly IAnalyticsService _analyticsService;

        public MobileShoppingBagItem BagItem { get; set; }
        public bool Editing { get; set; }

        /// <summary>
        /// True only for discounted items when the session country code is GB, compared
        /// case-insensitively. A missing country or bag item yields false.
        /// </summary>
        public bool IsBrandedMarkdownItem
        {
            get
            {
                if (String.Equals(_clientSession.Country?.CountryCode, "GB", StringComparison.OrdinalIgnoreCase))
                {
                    return BagItem?.IsDiscount ?? false;
                }
                return false;
            }
        }

        /// <summary>
        /// These edit-state properties are plain auto-properties, so their setters raise no change
        /// notification.
        /// </summary>
        public int SelectedQuantity { get; set; }
        public string SelectedOptionNumber { get; set; }
        public int[] AvailableQuantities { get; set; }
        public List<ItemInfoOption> AvailableOptions { get; set; }
        public string Currency { get; set; }
        public bool AvailableOptionsLoading { get; set; }

        public ShoppingBagItemViewModel(MobileShoppingBagItem mobileItem) : this()
        {
            BagItem = mobileItem;
            SelectedOptionNumber = mobileItem.OptionNo;
            SelectedQuantity = mobileItem.Quantity;
            // Offers quantities 1 through MaxQuantity; for example, 4 gives [1, 2, 3, 4]. A value
            // of 0 gives an empty array, and a negative value makes Enumerable.Range throw.
            AvailableQuantities = Enumerable.Range(1, mobileItem.MaxQuantity).ToArray();
            // Currency is null when the session has no content config or currency.
            Currency = _clientSession.ContentConfig?.Currency?.Symbol;
        }

        public ShoppingBagItemViewModel(
            IClientSession clientSession,
            ITPCatalogueProvider catalogueProvider,
            IItemCodeFormatProvider itemCodeFormatProvider,
            IFirebaseStrings firebaseStrings,
            IAnalyticsService analyticsService
            )
        {
            _clientSession = clientSession;
            _catalogueProvider = catalogueProvider;
            _itemCodeFormatProvider = itemCodeFormatProvider;
            _firebaseStrings = firebaseStrings;
            _analyticsService = analyticsService;
        }

        [Obsolete("Use the constructor that passes dependencies")]
        public ShoppingBagItemViewModel()
        {
            _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
            _catalogueProvider = Ioc.Default.GetRequiredService<ITPCatalogueProvider>();
            _itemCodeFormatProvider = Ioc.Default.GetRequiredService<IItemCodeFormatProvider>();
            _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
            _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        }

        public async Task LoadAvailableOptions()
        {
            // The flag stops a second call from starting another lookup while one is in progress;
            // such a call returns at once.
            if (!AvailableOptionsLoading)
            {
                // If the formatted item number is null, nothing is loaded and the flag stays
                // false.
                var itemNumber = _itemCodeFormatProvider.AddDashesInItemCode(BagItem?.ItemNumber);
                if (itemNumber != null)
                {
                    AvailableOptionsLoading = true;
                    // Without application cookies, no lookup runs. The flag is cleared and the
                    // cookies are asked to update, so a later call can try again.
                    if (await _clientSession.GetApplicationsCookiesFromTrackingService() != null)
                    {
                        // The category match is exact and case-sensitive. Only sofas with a first
                        // linked item use the linked lookup.
                        if (BagItem.ItemCategory == "sofas")
                        {
                            var linkedItemNumber = BagItem.LinkedItems.FirstOrDefault()?.ItemNumber;
                            if (linkedItemNumber != null)
                                await LoadStockOptionsWithLinkedItem(itemNumber, linkedItemNumber);
                            else
                                await LoadStockOptions(itemNumber);
                        }
                        else
                        {
                            await LoadStockOptions(itemNumber);
                        }
                    }
                    else
                    {
                        AvailableOptionsLoading = false;
                        await _clientSession.UpdateApplicationCookies(false);
                    }
                }
            }
        }

        private async Task LoadStockOptionsWithLinkedItem(string itemNumber, string linkedItemNumber)
        {
            var itemResponse = await _catalogueProvider.GetItemOptionsFromItemCodeWithLinkedItemAsync(itemNumber, linkedItemNumber);
            // A null reply falls back to the plain lookup. A reply without option info sets
            // AvailableOptions to null with no fallback.
            if (itemResponse != null)
            {
                AvailableOptions = itemResponse.ItemOptionInfo?.Options;
                AvailableOptionsLoading = false;
            }
            else
            {
                await LoadStockOptions(itemNumber);
            }
        }

        private async Task LoadStockOptions(string itemNumber)
        {
            var itemResponse = await _catalogueProvider.GetItemOptionsFromItemCodeAsync(itemNumber);
            // A null reply leaves AvailableOptions null; the flag is cleared either way.
            AvailableOptions = itemResponse?.ItemOptionInfo?.Options;
            AvailableOptionsLoading = false;
        }

        public void SendFirebaseDoneEditingEvent()
        {
            // BagItem must be set, because its price, id and description are read directly. The
            // currency value may be null.
            var eventParams = new Dictionary<object, object>();
            eventParams.Add("item_edit_done", "complete");
            eventParams.Add(_firebaseStrings.Currency, this.Currency);
            eventParams.Add(_firebaseStrings.Value, this.BagItem.Price);
            eventParams.Add("item_SKU", this.BagItem.ItemID);
            eventParams.Add(_firebaseStrings.ItemName, this.BagItem.Description);
            _analyticsService.SendEventToFirebase("shoppingbag", eventParams);
        }
    }
}
