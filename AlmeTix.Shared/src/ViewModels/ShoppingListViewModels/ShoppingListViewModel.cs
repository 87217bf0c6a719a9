using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Models.ShoppingLists;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.ViewModels.ShoppingListViewModels
{
    /// <summary>
    /// A visitor's shopping list of one type, kept in step with the shopping list API of the
    /// tracking service. ActiveShoppingList is the id of the list items are added to.
    /// </summary>
    public abstract class ShoppingListViewModel : BaseViewModel
    {
        private ITrackingService _trackingService;
        private bool _isInitialised;

        private ITrackingService TrackingService => _trackingService ??= Ioc.Default.GetRequiredService<ITrackingService>();

        protected abstract ShoppingListType ShoppingListType { get; }

        public int ActiveShoppingList { get; protected set; }

        protected abstract void SetShoppingList(ShoppingListResult shoppingListResult);

        /// <summary>
        /// Fetches the list once, before the first change made to it.
        /// </summary>
        protected async Task InitialiseShoppingList()
        {
            if (!_isInitialised)
            {
                await GetShoppingList();
            }
        }

        public async Task GetShoppingList()
        {
            SetShoppingList(await TrackingService.GetShoppingListItemsByVisitorId(ShoppingListType));
            _isInitialised = true;
        }

        /// <summary>
        /// False when the API gives no answer.
        /// </summary>
        protected async Task<bool> AddToShoppingList(string itemNumber, string optionCode, int listId)
            => await TrackingService.AddShoppingListItem(ShoppingListType, listId, new FavouriteItem { ItemNumber = itemNumber, OptionCode = optionCode }) != null;

        protected async Task<bool> RemoveFromShoppingList(ShoppingListItem item, string optionCode, int listId)
            => await TrackingService.RemoveShoppingListItem(ShoppingListType, listId, item.ItemNumber, optionCode) != null;

        protected Task<List<ShoppingListMetaData>> RetrieveShoppingListMetaData() => TrackingService.GetAllListsMetaData();

        /// <summary>
        /// Has the API drop the list's invalid items and keeps the list it gives back.
        /// </summary>
        public async Task PurgeShoppingList(ShoppingListType shoppingListType, int listId)
            => SetShoppingList(await TrackingService.PurgeShoppingList(shoppingListType, listId));

        /// <summary>
        /// Opens the item's product page from the list, carrying the tapped picture to it.
        /// </summary>
        public static void NavigateToSelectedItem(string itemNumber, TransitionImageData imageViewMetaData)
            => Ioc.Default.GetRequiredService<ITinyMessengerHub>().PublishAsync(new ProductSelectedMessage(itemNumber, itemNumber, source: SourceContextType.FavouritesPage, imageViewMetaData: imageViewMetaData));

        /// <summary>
        /// An item saved with a linked item (a configured product) opens its page without a picture.
        /// </summary>
        public static void NavigateToSelectedConfigurableItem(string itemNumber) => NavigateToSelectedItem(itemNumber, null);
    }
}
