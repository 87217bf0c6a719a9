/*
 * The app's tabs, numbered from 1 so that no tab has the value 0.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum Tab
    {
        Shop = 1,
        Book,
        Search,
        StoreLocator,
        Favourites,
        Bag,
        MyAccount
    }
}
