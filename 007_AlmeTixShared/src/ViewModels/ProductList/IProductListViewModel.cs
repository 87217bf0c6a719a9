namespace AlmeTix.Shared.ViewModels.ProductList
{
    public interface IProductListViewModel
    {
    }
}
