using System.Collections.Generic;
using AlmeTix.Shared.Models;
using TelmeZo.ViewModels;
using Xunit;

namespace AlmeTix.Tests
{
    public class StoreLocatorViewModelTests
    {
        [Fact]
        public void FilterStoresKeepsOnlyTheStoresOfTheChosenType()
        {
            var fashion = new StoreSummary { BranchId = "1", Details = new StoreDetails { StoreTypes = new List<int> { 2 } } };
            var home = new StoreSummary { BranchId = "2", Details = new StoreDetails { StoreTypes = new List<int> { 2, 3 } } };
            var viewModel = new StoreLocatorViewModel(null, null, null, null, null)
            {
                Stores = new List<StoreSummary> { fashion, home },
                StoresTypes = new List<StoreType> { new StoreType { Id = 1, Name = "All UK Stores" }, new StoreType { Id = 3, Name = "Home" } }
            };

            viewModel.FilterStores(1);
            Assert.Equal(new[] { home }, viewModel.FilteredStores);
        }
    }
}
