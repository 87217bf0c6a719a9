using System;

namespace AlmeTix.Shared.ViewModels
{
    /// <summary>
    /// An item was added to or removed from the favourites.
    /// </summary>
    public class FavouriteChangedEventArgs : EventArgs
    {
        public FavouriteChangedEventArgs(string itemNumber, bool isFavourite)
        {
            ItemNumber = itemNumber;
            IsFavourite = isFavourite;
        }

        public string ItemNumber { get; }
        public bool IsFavourite { get; }
    }
}
