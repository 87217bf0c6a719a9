using System.Collections.Generic;
using AlmeTix.Shared.Services.Syte;

namespace AlmeTix.Shared.VisualSearch
{
    /// <summary>
    /// Maps the labels the visual search returns to the shop's category names.
    /// </summary>
    public interface IVisualSearchCategoryService
    {
        /// <summary>
        /// The display name for a label, or null when it has no usable category.
        /// </summary>
        string GetCategoryNameForSyteLabel(string label);

        /// <summary>
        /// Sets each object's MappedLabel and removes, from the same list, those without one.
        /// </summary>
        List<SyteVisualSearchObject> ProcessCategoryMappings(List<SyteVisualSearchObject> visualSearchObjects);
    }
}
