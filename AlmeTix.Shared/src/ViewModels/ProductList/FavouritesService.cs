/*
 * Adapts product-list favourite actions onto FavouritesDataContext, which holds the favourites
 * state. This service keeps nothing of its own beyond that reference. Adds and removes are tagged
 * as coming from the search results page and are started without being awaited.
 */
using AlmeTix.Shared.Plp;
using System;
using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public class FavouritesService : IFavouritesService
    {
        private readonly FavouritesDataContext _favouritesDataContext;
        /// <summary>
        /// Add and remove forward straight to the context's event, so handlers attach to the
        /// context itself and also receive changes raised through other users of it.
        /// </summary>
        public event EventHandler<FavouriteChangedEventArgs> FavouriteChanged
        {
            add
            {
                _favouritesDataContext.FavouriteChanged += value;
            }
            remove
            {
                _favouritesDataContext.FavouriteChanged -= value;
            }
        }

        public FavouritesService(FavouritesDataContext favouritesDataContext)
        {
            _favouritesDataContext = favouritesDataContext;
        }

        public void AddToFavourites(string itemNumber, string title, string imageUrl, string price, string brand,
            string productName, string tpStyleDescription, string tpSearchDescription, Action revertAction, string legalWarning, string department, IDictionary<string, object> additionalAnalyticsAttributes = null)
        {
            // Wraps the product fields in a ShoppingListItem, passing "-1" and null for two
            // positional arguments as that constructor expects.
            var shoppingListItem = new ShoppingListItem(itemNumber, "-1", title, imageUrl, price, null, brand, productName, tpStyleDescription, tpSearchDescription, legalWarning, department, additionalAnalyticsAttributes);
            // The returned task is not awaited, so this method returns before the add finishes.
            // revertAction is handed to the context along with the item.
            _favouritesDataContext.AddFavourite(shoppingListItem, SourceContextType.SearchResultsPage, revertAction).ConfigureAwait(false);
        }

        public void RemoveFromFavourites(string itemNumber, string itemTitle, Action revertAction)
        {
            // Same pattern as AddToFavourites: the item is identified by number and title, and the
            // method does not wait for completion.
            _favouritesDataContext.RemoveFavourite(itemNumber, itemTitle, "-1", SourceContextType.SearchResultsPage, revertAction).ConfigureAwait(false);
        }

        public bool HasMaxedFavourites()
        {
            return _favouritesDataContext.CheckFavouritesHasExceeded();
        }

        public bool IsFavourite(string itemNumber) => _favouritesDataContext.IsFavourite(itemNumber);
    }
}
