/*
 * Adds and removes favourites by item number, reports whether an item is a favourite or the
 * maximum has been reached, and raises FavouriteChanged.
 */
using System;
using System.Collections.Generic;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.Plp
{
    public interface IFavouritesService
    {
        event EventHandler<FavouriteChangedEventArgs> FavouriteChanged;
        /// <summary>
        /// Both add and remove take a revertAction from the caller; additionalAnalyticsAttributes
        /// is optional and defaults to null.
        /// </summary>
        void AddToFavourites(string itemNumber, string title, string imageUrl, string price, string brand,
            string productName, string tpStyleDescription, string tpSearchDescription, Action revertAction, string legalWarning, string department, IDictionary<string, object> additionalAnalyticsAttributes = null);
        void RemoveFromFavourites(string itemNumber, string itemTitle, Action revertAction);
        bool HasMaxedFavourites();
        bool IsFavourite(string itemNumber);
    }
}
