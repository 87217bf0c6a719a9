/*
 * Tab identifiers; None is zero, so a default tab is None, and NoNavBar is last.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum ValvaVexTab
    {
        None,
        Shop,
        Book,
        Search,
        StoreLocator,
        Favourites,
        Bag,
        MyAccount,
        Home,
        Menu,
        LingeriePass,
        VisualSearch,
        NoNavBar
    }
}
