/*
 * Lists page type names; names differing only in case, such as shoppingBag and ShoppingBag, are
 * separate members.
 */
namespace AlmeTix.Shared.Models.Monetate
{
    public enum MonetatePageType
    {
        productPage,
        shoppingBag,
        homepage,
        searchResults,
        quickview,
        sofas,
        Home,
        PDP,
        Bag,
        product,
        Browse,
        List,
        ShoppingBag
    }
}
