using System;
using System.Collections.Generic;
using System.Reflection;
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

        private static T Fake<T>(Func<string, object[], object> handler = null)
        {
            var fake = DispatchProxy.Create<T, FakeProxy>();
            ((FakeProxy)(object)fake).Handler = handler;
            return fake;
        }

        public class FakeProxy : DispatchProxy
        {
            public Func<string, object[], object> Handler { get; set; }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (Handler != null)
                {
                    return Handler(targetMethod.Name, args);
                }

                var type = targetMethod.ReturnType;
                return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
        }
    }
}
