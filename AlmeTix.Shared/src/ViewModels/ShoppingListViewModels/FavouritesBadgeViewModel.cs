using System;

namespace AlmeTix.Shared.ViewModels.ShoppingListViewModels
{
    /// <summary>
    /// The number shown on the favourites tab's badge: the count of saved favourites, kept in step
    /// with the favourites data context.
    /// </summary>
    public class FavouritesBadgeViewModel : BaseViewModel
    {
        private readonly FavouritesDataContext _favouritesDataContext;

        public FavouritesBadgeViewModel(FavouritesDataContext favouritesDataContext)
        {
            _favouritesDataContext = favouritesDataContext;
            _favouritesDataContext.FavouritesChanged += FavouritesDataContext_FavouritesChanged;
        }

        public int ItemCount => _favouritesDataContext.Favourites?.ShoppingListItems?.Count ?? 0;

        private void FavouritesDataContext_FavouritesChanged(object sender, EventArgs e) => OnPropertyChanged(nameof(ItemCount));
    }
}
