using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using TinyMessenger;
using Xunit;
using static AlmeTix.Tests.CollectInStoreViewModelTests;

namespace AlmeTix.Tests
{
    public class PdpComponentHostViewModelTests
    {
        [Fact]
        public async Task ChoosingAColourLoadsItsSizesAndTakesTheOnlySizeSoItCanGoInTheBag()
        {
            var oneSize = new ItemInfoOption { Name = "One Size", OptionNumber = "01" };
            string requestedItem = null;
            var catalogue = Fake<ITPCatalogueProvider>((name, args) =>
            {
                requestedItem = (string)args[0];
                return Task.FromResult(new ItemResponse { ItemOptionInfo = new ItemOptionInfo { Options = new List<ItemInfoOption> { oneSize } } });
            });
            var services = new ServiceCollection()
                .AddSingleton(catalogue)
                .AddSingleton<ITinyMessengerHub>(new TinyMessengerHub())
                .AddSingleton(Fake<IFavouritesService>())
                .AddSingleton(Fake<IEssentials>())
                .AddSingleton(Fake<IMonetateService>())
                .AddSingleton(Fake<IAppValueProvider>())
                .BuildServiceProvider();
            var host = new PdpComponentHostViewModel("123-456", services, catalogue, Fake<IProductTitleService>(), Fake<IItemCodeFormatProvider>(),
                Fake<IClientSession>(), Fake<IFeatureService>(), new TinyMessengerHub());
            var red = new CustomColor { ItemNumber = "123-457", RawItemNumber = "123457", Colour = "Red", IsInStock = true };

            await host.SelectColorAsync(red);

            Assert.Equal("123-457", requestedItem);
            Assert.Same(red, host.ActiveColor);
            Assert.Equal("123-457", host.ItemNumber);
            Assert.Same(oneSize, host.ActiveOption);
            Assert.True(host.Bag.IsAddToBagEnabled);
        }
    }
}
