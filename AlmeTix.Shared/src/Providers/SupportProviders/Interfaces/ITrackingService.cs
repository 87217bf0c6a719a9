/*
 * Declares the tracking contract for a visitor's saved items, notifications and shopping lists.
 * Saved-item and notification calls return raw strings. Shopping-list calls take a
 * ShoppingListType, and single-list operations also take a numeric list id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.ShoppingLists;
using AlmeTix.Shared.Models.ShoppingList;

namespace AlmeTix.Shared.Providers.SupportProviders.Interfaces
{
    public interface ITrackingService
    {
        /// <summary>
        /// ResetService is synchronous, while every other member here returns a Task.
        /// </summary>
        void ResetService();
        Task<List<AppSavedItem>> GetSavedItems();
        Task<ApplicationCookies> GetApplicationsCookies();
        Task<string> ResetRebuildFlag();
        Task<string> RemoveItemEntry(int[] items);
        Task<string> UpsertItemEntry(AppSavedItem item);
        Task<string> AddNotification(AddNotificationRequest req);
        Task<string> GetNotificationDetails();
        Task<ShoppingListResult> GetShoppingListItemsByVisitorId(ShoppingListType shoppingListType);
        /// <summary>
        /// Adding takes a whole FavouriteItem, whereas removal identifies the entry by item number
        /// plus option code.
        /// </summary>
        Task<ShoppingListResponse> AddShoppingListItem(ShoppingListType favouriteShoppingListType, int listId, FavouriteItem req);
        Task<ShoppingListResponse> RemoveShoppingListItem(ShoppingListType shoppingListType, int listId, string itemNumber, string optionCode);
        Task<List<ShoppingListMetaData>> GetAllListsMetaData();
        Task<ShoppingListResult> PurgeShoppingList(ShoppingListType favouriteShoppingListType, int listId);
    }

    
}
