using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SaleEvent.WishList
{
    /// <summary>
    /// The visitor's sale-event wish list on the sale-event order service, with the last list read
    /// kept for IsInWishList. Every add or remove that goes through raises WishListChanged.
    /// </summary>
    public class WishListService : BaseSaleEventService, IWishListService
    {
        private List<WishListItem> _wishList = new List<WishListItem>();

        public event EventHandler<WishListChangedEventArgs> WishListChanged;

        public WishListService(IApiRequestHandler apiRequestHandler, IClientSession clientSession)
            : base(apiRequestHandler, clientSession)
        {
        }

        protected override string BaseUrl => _clientSession.AppConfig?.SaleEventOrderServiceBaseUrl;

        public async Task<IReadOnlyList<WishListItem>> RetrieveWishListAsync()
        {
            _wishList = await _apiRequestHandler.GetAsync<List<WishListItem>>("api/WishList") ?? new List<WishListItem>();
            return _wishList;
        }

        /// <summary>
        /// False when the list is full or the item is in it already.
        /// </summary>
        public async Task<bool> AddItemAsync(WishListItem wishListItem)
        {
            if (_wishList.Count >= IWishListService.WishListMaxEntries || IsInWishList(wishListItem))
            {
                return false;
            }

            await _apiRequestHandler.PostAsync<object, WishListItem>("api/WishList", wishListItem);
            _wishList.Add(wishListItem);
            WishListChanged?.Invoke(this, new WishListChangedEventArgs());
            return true;
        }

        public async Task RemoveItemAsync(WishListItem wishListItem)
        {
            await _apiRequestHandler.DeleteAsync<object>($"api/WishList/{wishListItem.ItemNumber}");
            _wishList.RemoveAll(i => ItemCodeComparer.Default.Equals(i.ItemNumber, wishListItem.ItemNumber));
            WishListChanged?.Invoke(this, new WishListChangedEventArgs());
        }

        public bool IsInWishList(WishListItem wishListItem) => IsInWishList(wishListItem?.ItemNumber);

        public bool IsInWishList(string itemNumber) => _wishList.Any(i => ItemCodeComparer.Default.Equals(i.ItemNumber, itemNumber));
    }
}
