using AlmeTix.Shared.Services.Order;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Syte
{
    /// <summary>
    /// Provides event tracking methods for Syte services.
    /// </summary>
    public interface ISyteEventTracking
    {
        /// <summary>
        /// Sends an event to indicate that an item was added to the bag.
        /// </summary>
        /// <param name="screenName">Sending screen name.</param>
        /// <param name="bagItems">Collection of BagItems.</param>
        Task TrackSyteAddedToCartAsync(string screenName, IReadOnlyList<BagItem> bagItems);

        /// <summary>
        /// The total value and transaction id link the checkout completion event to the order.
        /// </summary>
        Task TrackSyteCheckoutCompleteAsync(string screenName, IReadOnlyList<MobileShoppingBagItem> bagItems, double totalValue, string transactionId);
        Task TrackSyteCheckoutStartAsync(string screenName, IReadOnlyList<MobileShoppingBagItem> bagItems);

        /// <summary>
        /// Sends an event to indicate a click on an from an internal search or other element.
        /// </summary>
        /// <param name="screenName">Sending page name.</param>
        /// <param name="tag">Linking tag, if specified.</param>
        /// <param name="itemCode">Item code clicked.</param>
        /// <param name="resultsPosition">Item code position.</param>
        Task TrackSyteOfferClickAsync(string screenName, string tag, string itemCode, int resultsPosition);

        /// <summary>
        /// Sends an event to indicate that a page has been viewed.
        /// </summary>
        /// <param name="screenName">Sending page name.</param>
        /// <param name="itemCode">Item code viewed.</param>
        Task TrackSytePageViewAsync(string screenName, string itemCode);
    }
}
