/*
 * Tracks favourites by item number and exposes a FavouriteChanged event. AddFavourite and
 * RemoveFavourite each take the source context and an action for reverting the change.
 * CheckFavouritesHasExceeded reports as a bool whether favourites have exceeded their limit.
 */
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.ShoppingList;
using System;
using System.Threading.Tasks;

namespace AlmeTix.Shared.ViewModels.ShoppingListViewModels
{
    public interface IFavouritesDataContext
    {
        event EventHandler<FavouriteChangedEventArgs> FavouriteChanged;

        bool CheckFavouritesHasExceeded();

        bool IsFavourite(string itemNumber);

        Task AddFavourite(ShoppingListItem item, SourceContextType sourceContextType, Action revertAddAction);

        Task RemoveFavourite(string itemNumber, string itemTitle, string optionCode, SourceContextType sourceContextType, Action revertRemoveAction, bool isAddToBagFromFavourites = false);
    }
}
