namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// An interface for host listeners and the PLP <see cref="Xamarin.Forms.View"/> can use to communicate
    /// </summary>
    public interface IPlpPageListener
    {
        /// <summary>
        /// Resets the scroll.
        /// </summary>
        /// <param name="isAnimated">if set to <c>true</c> [is animated].</param>
        void ResetScroll(bool isAnimated);

        /// <summary>
        /// Scrolls the product list to the given position; the parameter is taken as an item index,
        /// not a pixel offset.
        /// </summary>
        void ScrollToPosition(int position);
    }
}
