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
    }
}
