/*
 * Declares async fetches for department navigation and for A-Z brands content at a target URL.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Models.AZBrands;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IBrandsDataService
    {
        Task<NavigationInfo> GetDepartmentsNavigationAsync();

        Task<BrandsResponse> GetAZBrandsContent(string targetUrl);
    }
}
