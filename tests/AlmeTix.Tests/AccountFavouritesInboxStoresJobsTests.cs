using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Android.Services;
using AlmeTix.Shared.Infrastructure.Location;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Models.ShoppingLists;
using TelmeZo.ViewModels;
using Xunit;

namespace AlmeTix.Tests
{
    // Issue 19: my account and order tracking, favourites and notify me, inbox and keep me in the
    // loop, help, store locator, sale-event wish list.
    public class AccountFavouritesInboxStoresJobsTests
    {
        static StoreSummary Store(string id, decimal lat, decimal lon) =>
            new StoreSummary { BranchId = id, Details = new StoreDetails { Latitude = lat, Longitude = lon } };

        [Fact]
        public async Task AStoreSearchFromAPlaceListsTheStoresNearestFirstAndLeavesTheDevicesOrder()
        {
            var viewModel = new StoreLocatorViewModel(new LocationDroid(null), null, null, null, null)
            {
                Stores = new List<StoreSummary> { Store("leeds", 53.80m, -1.55m), Store("london", 51.51m, -0.13m), Store("reading", 51.45m, -0.97m) }
            };

            await viewModel.CalculateDistancesFromPosition(new Position { Latitude = 51.50, Longitude = -0.12 });

            Assert.Equal(new[] { "london", "reading", "leeds" }, viewModel.SearchStores.Select(s => s.BranchId));
            Assert.InRange(viewModel.SearchStores[1].Distance, 35m, 37m);
            Assert.Equal(new[] { "leeds", "london", "reading" }, viewModel.Stores.Select(s => s.BranchId));
            Assert.False(viewModel.SearchModeActive);
        }

        [Fact]
        public void AFavouriteIsKeptOnceForItsItemAndSizeAndGoesWhenToggledOff()
        {
            var favourites = new ShoppingListResult();
            Assert.True(favourites.AddToShoppingList(new ShoppingListItem { ItemNumber = "123456", OptionCode = "02", ListId = 101 }));
            Assert.False(favourites.AddToShoppingList(new ShoppingListItem { ItemNumber = "123-456", OptionCode = "02", ListId = 101 }));
            Assert.True(favourites.AddToShoppingList(new ShoppingListItem { ItemNumber = "123456", OptionCode = "03", ListId = 101 }));

            Assert.NotNull(favourites.RemoveToShoppingList("123-456", "02", 101));
            Assert.Null(favourites.RemoveToShoppingList("123456", "02", 101));
            Assert.Equal(new[] { "03" }, favourites.ShoppingListItems.Select(i => i.OptionCode));
        }
    }
}
