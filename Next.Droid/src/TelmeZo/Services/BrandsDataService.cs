/*
 * Serves department navigation and A to Z brand data by delegating to the catalogue service. The
 * departments call returns a NavigationInfo whose Departments stay unset unless the primary
 * navigation task completes, while the brands call passes straight through.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models.AZBrands;
using AlmeTix.Shared.Services.Interfaces;
using TelmeZo.Services.Interfaces;

namespace TelmeZo.Services
{
    public class BrandsDataService : IBrandsDataService
    {
        private readonly ICatalogueService _catalogueService;

        public BrandsDataService(ICatalogueService catalogueService)
        {
            _catalogueService = catalogueService;
        }

        public async Task<NavigationInfo> GetDepartmentsNavigationAsync()
        {
            var navigationInfo = new NavigationInfo();

            // When no catalogue service was injected, the null-conditional call yields a null task
            // and the request is skipped.
            var primaryNavTask = _catalogueService?.GetPrimaryNavigationAsync();
            if (primaryNavTask != null)
            {
                await TaskRunner.RunSafe(primaryNavTask);

                // Reading Result on a faulted or canceled task would rethrow, so only a task that
                // ran to completion is used.
                if (primaryNavTask.Status == TaskStatus.RanToCompletion)
                {
                    navigationInfo.Departments = primaryNavTask?.Result?.Departments;
                }
            }

            return navigationInfo;
        }

        public Task<BrandsResponse> GetAZBrandsContent(string targetUrl)
        {
            return _catalogueService.GetAZBrandsContent(targetUrl);
        }
    }
}
