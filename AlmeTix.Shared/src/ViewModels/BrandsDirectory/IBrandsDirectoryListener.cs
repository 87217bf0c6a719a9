namespace AlmeTix.Shared.ViewModels.BrandsDirectory
{
    /// <summary>
    /// Callbacks from the brands directory view.
    /// </summary>
    public interface IBrandsDirectoryListener
    {
        /// <summary>
        /// User tapped on a brand tappable item.
        /// </summary>
        /// <param name="apiUrl">API URL for the selected brand.</param>
        void SelectBrand(string apiUrl);

        /// <summary>
        /// User selected a different page, therefore an analyics tracking method should be called.
        /// </summary>
        void NotifyDisappearing();
    }
}
