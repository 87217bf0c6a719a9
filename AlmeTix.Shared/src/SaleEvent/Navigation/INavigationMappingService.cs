/*
 * Declares mapping of NavigationData into a Department model, and of read-only sub-category lists
 * into category lists.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.SaleEvent.Navigation
{
    public interface INavigationMappingService
    {
        Department MapNavigationResponse(NavigationData navigationData);
        IReadOnlyList<Category> MapSubCategoriesToCategories(IReadOnlyList<SubCategory> subCategories);
    }
}
