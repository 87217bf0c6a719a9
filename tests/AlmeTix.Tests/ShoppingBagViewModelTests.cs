using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Messages;
using TelmeZo.Providers;
using TelmeZo.ViewModels;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Order;
using Xunit;

namespace AlmeTix.Tests
{
    public class ShoppingBagViewModelTests
    {
        // Every service the bag needs is this fake: it records calls, answers what a test set in
        // Returns, completes tasks, gives string members their own name and other members defaults.
        public class Fake : DispatchProxy
        {
            public readonly List<(string Name, object[] Args)> Calls = new List<(string, object[])>();
            public readonly Dictionary<string, object> Returns = new Dictionary<string, object>();

            protected override object Invoke(MethodInfo method, object[] args)
            {
                Calls.Add((method.Name, args));
                var type = method.ReturnType;
                Returns.TryGetValue(method.Name, out var value);
                if (type == typeof(Task))
                    return value ?? Task.CompletedTask;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    var result = type.GetGenericArguments()[0];
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result).Invoke(null, new[] { value ?? Default(result) });
                }
                return value ?? (type == typeof(string) ? method.Name.Replace("get_", "") : Default(type));
            }

            private static object Default(Type type) => type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }

        internal class Services : IServiceProvider
        {
            private readonly Dictionary<Type, object> _made = new Dictionary<Type, object>();

            public object GetService(Type type)
            {
                if (type == typeof(IServiceProvider))
                    return this;
                if (!type.IsInterface)
                    return null;
                if (!_made.TryGetValue(type, out var fake))
                    _made[type] = fake = DispatchProxy.Create(type, typeof(Fake));
                return fake;
            }

            public Fake Of<T>() => (Fake)GetService(typeof(T));
        }

        [Fact]
        public async Task RemovingAnItemAsksTheOrderServiceAndShowsTheBagItSendsBack()
        {
            TinyIoC.TinyIoCContainer.Current.Register<ITranslationProvider>(new TranslationProvider());
            var services = new Services();
            var shirt = new MobileShoppingBagItem { ItemID = 1, ItemNumber = "111", OptionNo = "01", Price = "20", Quantity = 1, MaxQuantity = 5 };
            var jeans = new MobileShoppingBagItem { ItemID = 2, ItemNumber = "222", OptionNo = "02", Price = "30", Quantity = 2, MaxQuantity = 5 };
            var order = services.Of<IOrderService>();
            order.Returns[nameof(IOrderService.RemoveItemFromBagAsync)] = new SessionBag { Items = new List<MobileShoppingBagItem> { jeans } };
            var vm = ActivatorUtilities.CreateInstance<ShoppingBagViewModel>(services);
            vm.SessionBag = new SessionBag { Items = new List<MobileShoppingBagItem> { shirt, jeans } };
            Assert.Equal(2, vm.ItemCount);

            await vm.RemoveItemFromBagAsync(1);

            Assert.Equal(1, order.Calls.Single(c => c.Name == nameof(IOrderService.RemoveItemFromBagAsync)).Args[0]);
            Assert.Equal(new[] { "222" }, vm.BagItems.Select(i => i.BagItem.ItemNumber));
            Assert.Equal(1, vm.ItemCount);
            Assert.Equal(2, vm.ItemQtyCount);
            var notice = services.Of<TinyMessenger.ITinyMessengerHub>().Calls.Select(c => c.Args?.FirstOrDefault()).OfType<NotificationAlertBoxMessage>().Single();
            Assert.Equal(NotificationMessageAction.RemovedFromBag, notice.NotificationAction);
        }
    }
}
