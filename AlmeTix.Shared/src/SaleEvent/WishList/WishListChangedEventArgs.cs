using System;

namespace AlmeTix.Shared.SaleEvent.WishList
{
    /// <summary>
    /// The sale event wish list changed.
    /// </summary>
    public class WishListChangedEventArgs : EventArgs
    {
    }
}
