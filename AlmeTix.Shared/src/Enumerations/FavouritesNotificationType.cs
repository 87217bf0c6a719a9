namespace AlmeTix.Shared.Enumerations
{
    /// <summary>
    /// Which favourites notification or content block to show.
    /// </summary>
    public enum FavouritesNotificationType
    {
        EmptyFavouritesNotification,
        RemoveItemNotification,
        ExceededNotification,
        SignInNotification,
        FavouritesContent,

        // The rows the favourites page and its adapter name: a favourite (the page makes it as
        // NoNotification, a row without a notice; the adapter binds it as ItemCell) and the
        // notices above the list.
        NoNotification,
        ItemCell = NoNotification,
        NoFavouritesWhenViewDidLoad,
        LoggedOutFavouritesNotSynced,
        InvalidItemsInFavourites,
        FavouritesExceeded,
        ItemsExceeded,
        ItemsSoldSeparately,
        OutOfStockItem,
        ConfirmEditsQuestion,
    }
}
