using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Providers;
using TelmeZo.Services;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.PlatformServices;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent.WishList;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.UspBanner;
using Xunit;

namespace AlmeTix.Tests
{
    public class PlpViewModelTests
    {
        public class Recorder : DispatchProxy
        {
            public List<(string Name, object[] Args)> Calls = new List<(string, object[])>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                Calls.Add((targetMethod.Name, args));
                var type = targetMethod.ReturnType;
                return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
        }

        private class Host : IPlpHostListener
        {
            public int Loads;
            public Task LoadMoreItems() { Loads++; return Task.CompletedTask; }
            public string InitialApiUrl => null;
            public string InitialUrl => null;
            public Task QuickFilterSelected(QuickFilter filter, bool shouldShowQuickFilterImage) => Task.CompletedTask;
        }

        private static T Fake<T>() => DispatchProxy.Create<T, Recorder>();

        [Fact]
        public async Task MapsASearchPageIntoTilesAndSendsTapsToTheProductPageAndFavouritesService()
        {
            var messenger = Fake<IPlpMessengerService>();
            var favourites = Fake<IPlpFavouritesService>();
            var formatter = new PlpPriceFormatter(Fake<IPriceFormatter>(), Fake<IPriceFormatProvider>(), new TranslationProvider());
            var provider = new ServiceCollection()
                .AddSingleton(messenger).AddSingleton(favourites)
                .AddSingleton<IPlpMappingService>(new PlpMappingService(new FeatureService(), formatter, Fake<IInternationalService>()))
                .AddSingleton(Fake<IPlpAccessibilityService>()).AddSingleton(Fake<IAccessibilityService>()).AddSingleton(Fake<IInternationalService>())
                .AddSingleton(Fake<IWishListService>()).AddSingleton(Fake<IOsaPlpContext>()).AddSingleton(Fake<IUspBannerService>())
                .AddSingleton(Fake<IBannerService>()).AddSingleton(Fake<IAppValueProvider>()).AddSingleton(Fake<IClientSession>())
                .AddTransient<IPlpViewModelFactory, PlpViewModelFactory>()
                .BuildServiceProvider();

            var vm = provider.GetRequiredService<IPlpViewModelFactory>().Create(SearchType.Category, false);
            var host = new Host();
            vm.SetProductListHostListener(host);
            vm.SetImageUrls("studio/", "search/", "swatch/");
            var red = new SearchItem { ItemNumber = "222", Colour = "Red", Name = "Red Shirt", SearchImage = "222.jpg" };
            var blue = new SearchItem { ItemNumber = "111", Colour = "Blue", Name = "Blue Shirt", SearchImage = "111.jpg", Colours = { red } };
            await vm.UpdateProductsAsync(new List<SearchItem> { blue, new SearchItem { ItemNumber = "333", Name = "Jeans" } }, 5);

            var tiles = vm.Products.List.OfType<DefaultPlpItem>().ToList();
            Assert.Equal(new[] { "111", "333" }, tiles.Select(t => t.ItemNumber));
            Assert.Equal(new[] { "search/111.jpg", "search/222.jpg" }, tiles[0].Colors.Select(c => c.ImageUrl));
            Assert.Equal(3, vm.Products.List.OfType<LoadingPlpItem>().Count());

            vm.GoToPdpCommand.Execute(tiles[0].Colors[1]);
            var selected = ((Recorder)(object)messenger).Calls.Single(c => c.Name == nameof(IPlpMessengerService.ProductSelected));
            Assert.Same(red, selected.Args[0]);

            vm.ToggleFavouriteCommand.Execute(tiles[1]);
            Assert.Same(tiles[1], ((Recorder)(object)favourites).Calls.Single(c => c.Name == nameof(IPlpFavouritesService.ToggleFavourite)).Args[0]);

            vm.GetMoreProductsCommand.Execute(null);
            Assert.Equal(1, host.Loads);
        }
    }
}
