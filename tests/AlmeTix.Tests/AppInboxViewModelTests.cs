using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.KeepMeInTheLoop;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using TelmeZo.Providers;
using TinyMessenger;
using Xunit;

namespace AlmeTix.Tests
{
    public class AppInboxViewModelTests
    {
        // Answers every call with a finished task or the default value; GetMessagesAsync fails.
        public class Fake : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                var type = targetMethod.ReturnType;
                if (targetMethod.Name == "GetMessagesAsync")
                    return Task.FromException<List<ExponeaAppInboxMessage>>(new TimeoutException());
                if (type == typeof(Task))
                    return Task.CompletedTask;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    var result = type.GetGenericArguments()[0];
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
                        .Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
                }
                return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
        }

        private static T Create<T>() => DispatchProxy.Create<T, Fake>();

        [Fact]
        public async Task AnInboxServiceThatFailsLeavesTheInboxUnavailableAndEmpty()
        {
            var vm = new AppInboxViewModel(Create<IExponeaAppInboxService>(), Create<INotificationPermissionService>(),
                Create<IExponeaTrackingService>(), Create<IAnalyticsService>(), new TinyMessengerHub(),
                new TranslationProvider(), Create<ILoggingProvider>(), Create<IKeepMeInTheLoopViewManager>());
            var changed = new List<string>();
            vm.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            await vm.InitializeAsync();

            Assert.True(vm.IsExponeaServiceUnavailable);
            Assert.Empty(vm.Messages);
            Assert.False(vm.HasPushNotificationsPermissions);
            Assert.Contains(nameof(AppInboxViewModel.IsExponeaServiceUnavailable), changed);
        }
    }
}
