using System;
using System.Threading.Tasks;
using System.Windows.Input;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.ViewModels.BrandsDirectory
{
    /// <summary>
    /// Backs the brands directory page: loads the A to Z brands and the departments, and passes a
    /// chosen brand to BrandsDirectoryListener.
    /// </summary>
    public class BrandsDirectoryViewModel : BaseViewModel
    {
        private readonly IBrandsDataService _brandsDataService;
        private readonly IEssentials _essentials;

        public BrandsDirectoryViewModel(IBrandsDataService brandsDataService, IEssentials essentials)
        {
            _brandsDataService = brandsDataService;
            _essentials = essentials;
            BrandsDirectoryListViewModel = new BrandsDirectoryListViewModel(apiUrl => BrandsDirectoryListener?.SelectBrand(apiUrl));
            // Another department shows that department's brands.
            BrandsDirectoryListViewModel.DepartmentsViewModel.DepartmentChanged += department => LoadBrandsAsync(department.ApiUrl).FireAndForget();
            AppearingCommand = new Command(() => Appeared?.Invoke());
        }

        public event Action Appeared;

        public event Action DisappearingEvent;

        public IBrandsDirectoryListener BrandsDirectoryListener { get; set; }

        public BrandsDirectoryListViewModel BrandsDirectoryListViewModel { get; }

        public ICommand AppearingCommand { get; }

        /// <summary>
        /// Loads the brands the target URL lists, and the departments on the first load.
        /// </summary>
        public async Task LoadBrandsAsync(string targetUrl)
        {
            var departments = BrandsDirectoryListViewModel.DepartmentsViewModel.Departments == null
                ? await _brandsDataService.GetDepartmentsNavigationAsync()
                : null;
            var brands = await _brandsDataService.GetAZBrandsContent(targetUrl);

            await _essentials.InvokeOnMainThreadAsync(() =>
            {
                if (departments != null)
                {
                    BrandsDirectoryListViewModel.DepartmentsViewModel.Departments = departments.Departments;
                }
                BrandsDirectoryListViewModel.SetBrands(brands);
            });
        }

        public void OnDisappearing()
        {
            DisappearingEvent?.Invoke();
            BrandsDirectoryListener?.NotifyDisappearing();
        }
    }
}
