namespace AlmeTix.Shared.ViewModels.Interfaces
{
    /// <summary>
    /// A contract for any view models who have collection views that can auto-scroll to an item.
    /// </summary>
    public interface IAutoScrollableCollectionViewModel
    {
        /// <summary>
        /// Gets or sets the index of the scroll-to item in <see cref="ProductRows"/>.
        /// </summary>
        int FirstVisibleItemIndex { get; set; }
    }
}
