using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public interface IProductListAccessibilityService
    {
        void UpdateAccessibilityLabel(ProductListItem product);

        void UpdateAccessibilityLabels(IEnumerable<ProductListItem> products);
    }
}

