/*
 * Favourites is 1, so the zero default names no member.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum ShoppingListType
    {
        Favourites = 1
    }
}
