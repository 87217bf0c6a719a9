using System;
using System.Threading.Tasks;
using AlmeTix.Shared.KeepMeInTheLoop;
using NorvaVio.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;
using TelmeZo.Services;
using Xunit;

namespace AlmeTix.Tests
{
    // The splash opens the onboarding screen instead of the tabbed start screen while this rule
    // says so (and notifications are not granted).
    public class StartScreenChoiceTests
    {
        private const string LastSeenKey = "OnboardingKeepMeInTheLoopLastSeenDatetime";
        private readonly AkavacheKeyValueStorageService _storage = new AkavacheKeyValueStorageService();

        private KeepMeInTheLoopService Service(bool granted) =>
            new KeepMeInTheLoopService(_storage, null, new Permission(granted), new AppValueProvider(null));

        [Fact]
        public async Task OnboardingShowsOnTheFirstStartAndNotRightAfterItWasDismissed()
        {
            await _storage.UserAccountRemoveAsync(LastSeenKey);
            var service = Service(granted: true);

            Assert.True(await service.ShouldDisplayOnboardingKeepMeInTheLoopAsync());
            await service.DidDismissOnboardingKeepMeInTheLoopAsync();
            Assert.False(await service.ShouldDisplayOnboardingKeepMeInTheLoopAsync());
        }

        [Theory]
        [InlineData(29, false, false)]
        [InlineData(31, false, true)]
        [InlineData(31, true, false)]
        public async Task OnboardingReturnsAfterThirtyDaysOnlyWhileNotificationsAreNotGranted(int daysAgo, bool granted, bool expected)
        {
            await _storage.UserAccountInsertAsync(LastSeenKey, DateTime.UtcNow.AddDays(-daysAgo));

            Assert.Equal(expected, await Service(granted).ShouldDisplayOnboardingKeepMeInTheLoopAsync());
        }

        private class Permission : INotificationPermissionService
        {
            private readonly bool _granted;
            public Permission(bool granted) => _granted = granted;
            public Task<NotificationPermissionStatus> GetCurrentStatusAsync() =>
                Task.FromResult(_granted ? NotificationPermissionStatus.Granted : NotificationPermissionStatus.Denied);
            public Task RequestAsync() => Task.CompletedTask;
            public event EventHandler PermissionGranted { add { } remove { } }
            public bool CanRequest => false;
            public bool IsOnboarding { get; set; }
            public void TrackNotificationStatus(string deviceToken, bool notificationsEnabled) { }
        }
    }
}
