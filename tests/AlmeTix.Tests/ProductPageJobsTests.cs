using System.Collections.Generic;
using TelmeZo.Services;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using NorvaVio.Shared.Providers;
using AlmeTix.Shared.ViewModels;
using Xunit;

namespace AlmeTix.Tests
{
    /// <summary>
    /// The product page, its sizes, the personalised item and the sofa configurator (issue 17):
    /// the rules the jobs rest on.
    /// </summary>
    public class ProductPageJobsTests
    {
        [Fact]
        public void ThePriceIsTheColoursSalePriceUntilASizeIsChosenThenThatSizes()
        {
            var vm = new ProductPageDetailsViewModel(new FeatureService())
            {
                ActiveCustomColor = new CustomColor { RawItemNumber = "101102", FormattedCost = "£30", WasPrice = "£40", IsDiscounted = true },
            };
            Assert.Equal("£30", vm.PriceText);
            Assert.Equal("£40", vm.WasPrice);
            Assert.True(vm.IsDiscountedOnInternational);

            vm.ActiveOption = new ItemInfoOption { Name = "12", FormattedPrice = "£28" };
            Assert.Equal("£28", vm.PriceText);
        }

        [Fact]
        public void AnotherColourShowsItsOwnSizes()
        {
            var vm = new ProductPageDetailsViewModel(new FeatureService()) { ItemNumber = "101101" };
            var navy = new List<ItemInfoOption> { new ItemInfoOption { Name = "8", Stock = new Stock { Status = "InStock" } } };
            var sage = new List<ItemInfoOption> { new ItemInfoOption { Name = "8", Stock = new Stock { Status = "SoldOut" } } };
            vm.ItemSizes["101101"] = navy;
            vm.ItemSizes["101111"] = sage;
            vm.RefreshActiveOptions();
            Assert.Same(navy, vm.ActiveOptions);

            vm.ActiveCustomColor = new CustomColor { RawItemNumber = "101111" };
            vm.RefreshActiveOptions();
            Assert.Same(sage, vm.ActiveOptions);
            Assert.True(vm.ShouldShowSizeDropDown());
        }

        [Fact]
        public void OnlyAConfiguredItemFromThePersonalisationPageGoesInTheBag()
        {
            var hub = new TinyMessengerHub();
            TinyIoC.TinyIoCContainer.Current.Register<ITinyMessengerHub>(hub);
            TinyIoC.TinyIoCContainer.Current.Register<IAppValueProvider>(new AppValueProvider(null));
            var added = new List<AddToBagMessage>();
            hub.Subscribe<AddToBagMessage>(added.Add);
            var vm = new PersonalisedItemViewModel();

            Assert.False(vm.AddItemToBag("<html>not an item</html>"));
            Assert.False(vm.AddItemToBag("{\"ItemType\":\"P\",\"ItemId\":\"\"}"));
            Assert.Empty(added);

            Assert.True(vm.AddItemToBag("{\"ItemType\":\"P\",\"ItemId\":\"402102\",\"PrintJobRef\":\"J1\",\"Summary\":[{\"Field\":\"Line 1\",\"Value\":\"ANNA\"}]}"));
            Assert.Equal("J1", vm.CustomItemReference);
            Assert.Equal("402102", Assert.Single(added).CustomItemModel.ItemId);
        }

        [Fact]
        public void TheConfiguratorsPriceIsWholePoundsWithThousandsAndPenceWhenThereAreAny()
        {
            var pounds = new Currency { Symbol = "£" };
            Assert.Equal("£1,299", pounds.FormattedPrice("1299", false));
            Assert.Equal("£1,299.50", pounds.FormattedPrice("1299.5", false));
            Assert.Equal("£1,299.00", pounds.FormattedPrice("1299", true));
        }
    }
}
