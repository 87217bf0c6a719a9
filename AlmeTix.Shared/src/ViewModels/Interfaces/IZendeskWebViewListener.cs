namespace AlmeTix.Shared.ViewModels.Interfaces
{
    /// <summary>
    /// Callbacks from the Zendesk web view.
    /// </summary>
    public interface IZendeskWebViewListener
    {
        /// <summary>
        /// Display the web view.
        /// </summary>
        void FinishedLoading();

        /// <summary>
        /// New URL has been selected.
        /// </summary>
        /// <param name="url">URL selected.</param>
        void ItemSelected(string url);
    }
}
