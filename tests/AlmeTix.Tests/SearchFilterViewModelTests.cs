using System.Collections.Generic;
using AlmeTix.Shared.Models;
using TelmeZo.ViewModels;
using Xunit;

namespace AlmeTix.Tests
{
    public class SearchFilterViewModelTests
    {
        [Fact]
        public void IsStockFilterPicksTheStockFiltersByNameOrSaleOption()
        {
            Assert.True(SearchFilterViewModel.IsStockFilter(new SearchFilter { Name = "In Stock" }));
            Assert.True(SearchFilterViewModel.IsStockFilter(new SearchFilter { Name = "Type", FilterOptions = new List<FilterOption> { new FilterOption { Value = "sale" } } }));
            Assert.False(SearchFilterViewModel.IsStockFilter(new SearchFilter { Name = "Colour", FilterOptions = new List<FilterOption> { new FilterOption { Value = "red" } } }));
        }
    }
}
