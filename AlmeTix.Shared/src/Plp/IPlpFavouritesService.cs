/*
 * Toggles a list item's favourite, with an optional branded title, or sets it explicitly for one
 * colour.
 */
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpFavouritesService
    {
        void ToggleFavourite(DefaultPlpItem product, string brandedTitle = null);
        void SetIsFavourite(DefaultPlpItem product, PlpItemColor productColor, bool isFavourite);
    }
}
