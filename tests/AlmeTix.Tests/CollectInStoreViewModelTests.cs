using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using AlmeTix.Shared.CollectInStore;
using AlmeTix.Shared.Models.CollectInStore;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using CommunityToolkit.Mvvm.Input;
using TinyMessenger;
using Xunit;

namespace AlmeTix.Tests
{
    public class CollectInStoreViewModelTests
    {
        [Fact]
        public async Task SearchListsTheRequestedOptionsStoresWithStockUnlessTheToggleIsOff()
        {
            var response = new CollectInStoreResponse
            {
                ItemOptions = new List<CollectInStoreItemOption>
                {
                    new CollectInStoreItemOption { ItemOptionName = "AB123402", Branches = new List<CollectInStoreBranch> { Branch("9", "Other", 5) } },
                    new CollectInStoreItemOption
                    {
                        ItemOptionName = "AB123401",
                        Branches = new List<CollectInStoreBranch> { Branch("1", "Fosse Park", 2), Branch("2", "Highcross", 0) }
                    }
                }
            };
            string requested = null;
            var enquiry = Fake<ICollectInStoreEnquiryService>((name, args) =>
            {
                requested = $"{args[0]} {args[1]}";
                return Task.FromResult(response);
            });
            var viewModel = new CollectInStoreViewModel(enquiry, Fake<ITranslationProvider>((name, args) => args[0]), new TinyMessengerHub(),
                Fake<IEssentials>(), Fake<ICollectInStoreAccessibilityService>(), Fake<IAnalyticsService>(), Fake<IFirebaseStrings>(),
                Fake<IKeyValueStorageService>())
            {
                ProductItemCode = "AB1234",
                ProductOptionNumber = "01",
                Postcode = "LE19 4AT"
            };

            await ((IAsyncRelayCommand)viewModel.PostcodeEnteredCommand).ExecuteAsync(null);

            Assert.Equal("AB123401 LE19 4AT", requested);
            var row = Assert.Single(viewModel.Rows);
            Assert.Equal("Fosse Park", row.StoreName);
            Assert.Equal(new[] { "1 High St", "Leicester", "LE1 1AA" }, row.StoreDetails);
            Assert.True(viewModel.SummaryTextVisibility);

            viewModel.ShowStoresWithAvailableStock = false;
            Assert.Equal(new[] { "Fosse Park", "Highcross" }, viewModel.Rows.Select(r => r.StoreName));
            Assert.False(viewModel.Rows[1].IsStockAvailable);
        }

        private static CollectInStoreBranch Branch(string number, string name, int stock) => new CollectInStoreBranch
        {
            BranchNumber = number,
            Stock = stock,
            BranchData = new CollectInStoreBranchData { BranchName = name, BranchDisplayAddress = "1 High St, Leicester", BranchPostcode = "LE1 1AA", CistOpeningMessage = "9am - 8pm" }
        };

        /// <summary>
        /// An implementation of T whose members answer through the given handler, or with their
        /// type's default (a completed task for the asynchronous ones).
        /// </summary>
        internal static T Fake<T>(Func<string, object[], object> handler = null)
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
                if (type == typeof(Task))
                {
                    return Task.CompletedTask;
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    var result = type.GetGenericArguments()[0];
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
                        .Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
                }
                return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
        }
    }
}
