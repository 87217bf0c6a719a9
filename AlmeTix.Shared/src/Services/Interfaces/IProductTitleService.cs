using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// Provides common methods for constructing titles from various underlying data sources.
    /// </summary>
    public interface IProductTitleService
    {
        /// <summary>
        /// Returns either a single-line title or will return the first line of a double-line title.
        /// </summary>
        string GetPdpTitleLine1(IPdpContext pdpContext);

        /// <summary>
        /// Returns the second line of a double-line title (if contstructed) else will be null.
        /// </summary>
        string GetPdpTitleLine2(IPdpContext pdpContext);

        /// <summary>
        /// Returns the combined title.
        /// </summary>
        string GetTitle(IPdpContext pdpContext);

        /// <summary>
        /// The title methods below build display titles from the favourite, bag and saved-item
        /// models, which do not go through IPdpContext.
        /// </summary>
        string GetFavouriteItemTitle(ShoppingListItem favouriteItem);
        string GetBagItemTitle(MobileShoppingBagItem bagItem);
        string GetAppSavedItemTitle(Models.AppSavedItem appSavedItem);

        /// <summary>
        /// Returns a combined title to use in links.
        /// </summary>
        string GetTitleLinkText(IPdpContext pdpContext);
    }
}
