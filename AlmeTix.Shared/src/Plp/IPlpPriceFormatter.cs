using System.Collections.Generic;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// An interface to provide an object to allow to retrieve the formatted price by using <see cref="IPlpHostListener"/>
    /// </summary>
    public interface IPlpPriceFormatter
    {
        /// <summary>
        /// Get the item set item formatted price
        /// </summary>
        /// <param name="price">The item set item price</param>
        /// <returns>The formatted price</returns>
        string GetItemSetItemPrice(string price);

        /// <summary>
        /// Get the sale formatted was price
        /// </summary>
        /// <param name="itemOptions">The list containing the option with the lowest test date</param>
        /// <param name="history">The search item history</param>
        /// <returns>The formatted was price</returns>
        string GetSaleWasPrice(IEnumerable<ItemInfoOption> itemOptions, ClearanceItemInfoItemHistory history);

        /// <summary>
        /// Get the sale formatted current price
        /// </summary>
        /// <param name="itemOptions">The list containing the option with the lowest test date</param>
        /// <returns>The formatted current price</returns>
        string GetSaleCurrentPrice(IEnumerable<ItemInfoOption> itemOptions);

        /// <summary>
        /// Get the special offer formatted current price
        /// </summary>
        /// <param name="itemOptions">The list containing the item info option with the lowest test date</param>
        /// <returns>The formatted current price</returns>
        string GetSpecialOfferCurrentPrice(IEnumerable<ItemInfoOption> itemOptions);

        /// <summary>
        /// Get the branded markdown formatted current price
        /// </summary>
        /// <param name="searchItem">The search item</param>
        /// <returns>The formatted current price</returns>
        string GetBrandedMarkdownCurrentPrice(SearchItem searchItem);

        /// <summary>
        /// Get the discount formatted was price
        /// </summary>
        /// <param name="price">The current price</param>
        /// <returns>The formatted was price</returns>
        string GetDiscountWasPrice(string price);

        /// <summary>
        /// Get the discount formatted current price
        /// </summary>
        /// <param name="price">The current price</param>
        /// <returns>The formatted current price</returns>
        string GetDiscountCurrentPrice(string price);

        /// <summary>
        /// Get the formatted price using the min special offer price
        /// </summary>
        /// <param name="price">The current price</param>
        /// <param name="minPrice">The min special offer price</param>
        /// <returns>The formatted price</returns>
        string GetPrice(string price, string minPrice);

        /// <summary>
        /// This function lets us get today's price (current price on site) and previous price based on a historical price
        /// </summary>
        /// <param name="searchItem">Our search item response</param>
        /// <returns>The current price and the previous price including currency sign.</returns>
        (string todaysPrice, string previousPrice) GetHistoricalPrices(SearchItem searchItem);
    }
}
