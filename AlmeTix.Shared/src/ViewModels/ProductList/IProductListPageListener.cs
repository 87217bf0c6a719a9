namespace AlmeTix.Shared.ViewModels.ProductList
{
    /// <summary>
    /// The product list page, told by its view model to scroll back to the top.
    /// </summary>
    public interface IProductListPageListener
    {
        void ResetScroll();
    }
}
