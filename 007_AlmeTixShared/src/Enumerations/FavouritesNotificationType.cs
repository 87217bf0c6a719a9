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

        // The rows the favourites page and its adapter name: a favourite (ItemCell, or
        // NoNotification for a row without a notice) and the notices above the list.
        NoNotification,
        ItemCell,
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
