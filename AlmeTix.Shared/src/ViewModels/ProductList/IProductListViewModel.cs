using System;
using System.Collections.Generic;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    /// <summary>
    /// The product list page's view model as the page and its layout read it.
    /// </summary>
    public interface IProductListViewModel : IBaseViewModel
    {
        event EventHandler CellTypeChanged;

        bool ShowBranded { get; }

        int BrandedHeaderHeight { get; }

        bool IsScreenReaderEnabled { get; }

        IList<ProductListItem> Products { get; }

        void DidScroll(double verticalDelta, double verticalOffset, double contentHeight, int lastVisibleItemIndex);
    }
}
