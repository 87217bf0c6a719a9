using System.ComponentModel;

namespace AlmeTix.Shared.Pages.ProductList
{
    /// <summary>
    /// The column widths and row heights a product list cell grid lays itself out with; they
    /// change with the page size.
    /// </summary>
    public interface IProductListPageGridProperties : INotifyPropertyChanged
    {
        double ColumnOneWidth { get; }

        double ImageRowHeight { get; }

        double FavouriteRowHeight { get; }

        double DescriptionRowHeight { get; }

        double SetItemRowHeight { get; }

        double VerticalItemSpacing { get; }
    }
}
