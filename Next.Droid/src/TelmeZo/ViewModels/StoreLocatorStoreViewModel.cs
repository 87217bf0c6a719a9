/*
 * Loads a single store's details by branch id and derives lists for display from them: opening
 * days, detailed services with their links, and a formatted address. Every helper reads
 * SelectedStore and returns an empty list or string when it, or the part it needs, is null, so
 * they are only meaningful after GetStoreDetailsForBranchId has finished.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.ViewModels
{
    public class StoreLocatorStoreViewModel : BaseViewModel
    { 
        private StoreSummary selectedStore;
        public StoreSummary SelectedStore 
        { 
            get => selectedStore; 
            set 
            { 
                selectedStore = value; 

                RaiseAndUpdate(ref selectedStore, value, nameof(SelectedStore)); 
            } 
        }

        public List<Day> Days { get; set; }

        /// <summary>
        /// With a parameterless constructor, both services are resolved from the container when the
        /// instance is created.
        /// </summary>
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IStoreService _storeService = Ioc.Default.GetRequiredService<IStoreService>();

        public StoreLocatorStoreViewModel()
        {
            // SelectedStore has not been set at this point, so Days starts as an empty list.
            Days = CreateStoreOpeningData();
        }

        public async Task GetStoreDetailsForBranchId(string branchId)
        {
            SelectedStore = await _storeService.GetStoreDetailsForBranchIDAsync(branchId);
        }

        public List<Day> CreateStoreOpeningData()
        {
            if (SelectedStore == null)
            {
                return new List<Day>();
            }

            return SelectedStore.DetailedOpeningHours == null ? new List<Day>() : SelectedStore.DetailedOpeningHours;
        }

        public List<ServiceStore> CreateDetailedServices()
        {
            if (SelectedStore == null)
            {
                return new List<ServiceStore>();
            }

            if (SelectedStore.DetailedServices == null)
            {
                return new List<ServiceStore>();
            }

            if (SelectedStore.DetailedServices.Any())
            {
                foreach (var service in SelectedStore.DetailedServices)
                {
                    var url = string.Empty;
                    // The link is looked up under the service name with its spaces removed plus
                    // "Link": "Click And Collect" becomes "ClickAndCollectLink". With no Services
                    // map, url stays empty.
                    SelectedStore.Services?.TryGetValue($"{service.ServiceName.Replace(" ", "")}Link", out url);
                    // A missing key leaves url null, which is stored as an empty string, and each
                    // service object is changed in place.
                    service.ServiceUrl = !string.IsNullOrEmpty(url) ? url : string.Empty;
                }
            }

            // The setting chooses between returning every service and a new list of only the
            // available ones.
            return _valueProvider.ShouldDisplayStoreLocatorAllDetailedServices 
                ? SelectedStore.DetailedServices
                : new List<ServiceStore>(SelectedStore.DetailedServices.Where(x => x.Available));
        }

        public string GenerateAddressString()
        {
            // With no address, an empty string is returned, not null.
            return SelectedStore?.Details?.Address != null
                ? SelectedStore?.Details?.Address.GetFormattedAddress()
                : string.Empty;
        }
    }
}
