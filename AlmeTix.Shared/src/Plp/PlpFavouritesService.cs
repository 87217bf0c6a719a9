using System.Collections.Generic;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Toggles a product list tile's favourite for the colour it shows. The heart flips at once and
    /// flips back if saving fails; adding stops at the favourites limit. A branded page's title
    /// goes with the add as the analytics item list name.
    /// </summary>
    public class PlpFavouritesService : IPlpFavouritesService
    {
        private readonly IFavouritesService _favouritesService;
        private readonly IPlpMessengerService _plpMessengerService;
        private readonly IFirebaseStrings _firebaseStrings;

        public PlpFavouritesService(IFavouritesService favouritesService, IPlpMessengerService plpMessengerService, IFirebaseStrings firebaseStrings)
        {
            _favouritesService = favouritesService;
            _plpMessengerService = plpMessengerService;
            _firebaseStrings = firebaseStrings;
        }

        public void ToggleFavourite(DefaultPlpItem product, string brandedTitle = null)
        {
            var color = product.CurrentColor;
            if (color == null)
            {
                return;
            }

            if (color.IsFavourite)
            {
                SetIsFavourite(product, color, false);
                _favouritesService.RemoveFromFavourites(product.ItemNumber, color.Title, () => SetIsFavourite(product, color, true));
                return;
            }

            if (_favouritesService.HasMaxedFavourites())
            {
                _plpMessengerService.MaxFavouriteItems();
                return;
            }

            SetIsFavourite(product, color, true);
            var analyticsAttributes = brandedTitle == null ? null : new Dictionary<string, object> { [_firebaseStrings.ItemListName] = brandedTitle };
            _favouritesService.AddToFavourites(product.ItemNumber, color.Title, color.ImageUrl, color.CurrentPrice, product.Brand, product.ProductName,
                product.TPStyleDescription, product.TPSearchDescription, () => SetIsFavourite(product, color, false), null, color.Department, analyticsAttributes);
        }

        public void SetIsFavourite(DefaultPlpItem product, PlpItemColor productColor, bool isFavourite)
        {
            productColor.IsFavourite = isFavourite;
        }
    }
}
