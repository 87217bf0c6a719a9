/*
 * Declares how department navigation, department lists, single departments and their landing pages
 * are fetched asynchronously by URL, with two synchronous lookups for the sale-event department
 * and personalised category links.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Models
{
    public interface IAsyncDepartmentDataProvider
    {
        Task<Navigation> GetNavigationAsync();

        Task<IReadOnlyList<Department>> GetDepartmentsAsync();

        Task<Department> GetDepartmentAsync(string departmentUrl);

        Task<Homepage> GetDepartmentLandingPageAsync(string departmentUrl);

        Department GetSaleEventDepartment();

        IReadOnlyList<PersonalisedContentLink> GetPersonalisedCategories(Department department, IReadOnlyList<string> masIdElements);

    }
}
