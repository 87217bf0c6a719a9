using System.Threading.Tasks;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    /// <summary>
    /// Whoever hosts the product list loads the next page of results when the list asks.
    /// </summary>
    public interface IProductListListener
    {
        Task LoadMoreItems();
    }
}
