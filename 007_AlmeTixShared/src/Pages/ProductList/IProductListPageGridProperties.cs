namespace AlmeTix.Shared.Pages.ProductList
{
    public interface IProductListPageGridProperties
    {
    }
}
