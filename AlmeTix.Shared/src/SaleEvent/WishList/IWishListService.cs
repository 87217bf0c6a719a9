/*
 * Declares the sale-event wish list, capped at 150 entries. Adding returns a bool, membership
 * checks are synchronous, and WishListChanged notifies subscribers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.SaleEvent.WishList
{
    public interface IWishListService
    {
        public const int WishListMaxEntries = 150;
        event EventHandler<WishListChangedEventArgs> WishListChanged;

        Task<IReadOnlyList<WishListItem>> RetrieveWishListAsync();

        Task<bool> AddItemAsync(WishListItem wishListItem);

        Task RemoveItemAsync(WishListItem wishListItem);

        bool IsInWishList(WishListItem wishListItem);

        bool IsInWishList(string itemNumber);
    }
}
