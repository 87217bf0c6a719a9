/*
 * Declares the order service's calls against a session and its shopping bag. Most bag edits are
 * keyed by an integer line item id or given new items, and they return the updated SessionBag.
 * Transfers to checkout, account and Apple Pay return RedirectData instead. ResetService and
 * GetSessionAsync return no data.
 */
using AlmeTix.Shared.CmsContent.Models;
using AlmeTix.Shared.CollectInStore;
using AlmeTix.Shared.Models.CollectInStore;
using AlmeTix.Shared.Models.BrariTra;
using AlmeTix.Shared.Models.PersonalisedItems;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Order
{
    public interface IOrderService
    {
        Uri BaseAddress { get; }
        void ResetService();
        Task GetSessionAsync();
        Task<SessionBag> RemoveItemFromBagAsync(int lineItemId);
        Task<SessionBag> UpdateBagItemAsync(int lineItemId, int? quantity, string optionNumber);
        Task<SessionBag> AddItemsToBagAsync(IEnumerable<BagItem> items);
        Task<SessionBag> AddCustomItemToBagAsync(CustomItemModel customItemModel);
        Task<SessionBag> AddEvoucherToBagAsync(EvoucherBagItem evoucherBagItem);
        Task<SessionBag> AddGiftCardToBagAsync(CustomItemModel customItemModel);
        /// <summary>
        /// Collect-in-store additions return a SessionBagCollectInStore rather than a plain
        /// SessionBag.
        /// </summary>
        Task<SessionBagCollectInStore> AddCollectInStoreItemToBagAsync(CollectInStoreTodayItem collectInStoreTodayItem);
        Task<SessionBag> GetBagAsync();
        /// <summary>
        /// Takes the id of the session whose bag is the merge source.
        /// </summary>
        Task<SessionBag> MergeBagAsync(string sourceSessionId);
        Task<RedirectData> TransferSessionToCheckout(string homeUrl, string continueShoppingUrl, string gaAccountKey);
        Task<RedirectData> TransferSessionToAccount();
        Task<BrariTraAccountDetailsResponse> GetBrariTraAccountDetailsResponse();
        Task<SessionBag> AddGiftToBagAsync(int lineItemId);
        Task<SessionBag> RemoveGiftFromBagAsync(int lineItemId);
        /// <summary>
        /// Returns a bool for the given email address and subscription flag.
        /// </summary>
        Task<bool> UpdateSubscribeToNewsletter(string emailAddress, bool subscribed);
        Task<SessionBag> RemoveCustomItemFromBagAsync(int lineItemId);
        Task<BannerCalculationResponse> GetBannerCalculationAsync(CreditBannerCalculatorDataModel data);
        /// <summary>
        /// Returns a string rather than an updated bag.
        /// </summary>
        Task<string> ApplyPromoCodeAsync(string promoCode);
        Task<RedirectData> TransferToApplePay();
    }
}
