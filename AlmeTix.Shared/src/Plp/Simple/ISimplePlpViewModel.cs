using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.Plp.Simple
{
    /// <summary>
    /// An <see cref="IPlpViewModel"/> displaying search result(s)
    /// </summary>
    public interface ISimplePlpViewModel : IBaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets all the products
        /// </summary>
        IProductCollection Products { get; }

        /// <summary>
        /// Gets or sets a value indicating whether each item has embedded product info or not (call prices endpoint)
        /// </summary>
        bool HasEmbeddedProductInfo { get; set; }

        /// <summary>
        /// Gets a value indicating whether has mixed products to display
        /// </summary>
        bool HasMixedItems { get; }

        /// <summary>
        /// Gets a value indicating whether has item sets to display
        /// </summary>
        bool HasItemSetItems { get; }

        /// <summary>
        /// Gets the item count description.
        /// </summary>
        string ItemCountDescription { get; }

        /// <summary>
        /// Gets the go to PDP command.
        /// </summary>
        ICommand GoToPdpCommand { get; }

        /// <summary>
        /// Gets the toggle favorite command.
        /// </summary>
        ICommand ToggleFavouriteCommand { get; }

        /// <summary>
        /// Gets the get more products command.
        /// </summary>
        ICommand GetMoreProductsCommand { get; }

        /// <summary>
        /// Sets the host listener.
        /// </summary>
        /// <param name="productListListener">The product list listener.</param>
        void SetProductListHostListener(IPlpHostListener productListListener);

        /// <summary>
        /// Sets the image urls.
        /// </summary>
        /// <param name="studioImageBaseUrl">The studio image base URL.</param>
        /// <param name="searchImageBaseUrl">The search image base URL.</param>
        /// <param name="swatchImageBaseUrl">The swatch image base URL.</param>
        /// <param name="resolutionSuffix">The resolution suffix.</param>
        void SetImageUrls(string studioImageBaseUrl, string searchImageBaseUrl, string swatchImageBaseUrl, string resolutionSuffix = "");

        /// <summary>
        /// Asynchronously updates the products list with the <see cref="SearchItem" />
        /// </summary>
        /// <param name="newSearchItems">The basic product items to add to the product list</param>
        /// <param name="totalItems">The total items returned by the endpoint</param>
        /// <returns>A task that has finished updating the products</returns>
        Task UpdateProductsAsync(IList<SearchItem> newSearchItems, int totalItems);

        /// <summary>
        /// Resets the product collection
        /// </summary>
        void ResetProducts();

        /// <summary>
        /// Updates the branded state to update the bottom product count label.
        /// </summary>
        void UpdateBrandedState(string itemCountDescription);
    }
}
