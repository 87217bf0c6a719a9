using System.Collections.Generic;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.ViewModels.ProductColorSelector
{
    public interface IProductColorSelectorAccessibilityService
    {
        void UpdateAccessibilityLabels(IEnumerable<ProductColorSelectListItem> colors);
    }
}

