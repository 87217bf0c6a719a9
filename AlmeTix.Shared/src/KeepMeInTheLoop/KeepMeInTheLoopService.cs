/*
 * Decides whether the notification banner and the onboarding prompt should be shown. It also
 * records dismissals and opt-outs in per-user-account key-value storage. The `Did…` methods write
 * the UTC timestamps and flags that the `Should…` methods later read, so each display decision
 * depends on earlier calls. Re-display waits for a delay in days taken from the app value
 * provider. A notification permission status of `Granted` suppresses both the banner and the
 * onboarding prompt once it has been seen.
 */
using System;
using System.Threading.Tasks;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.KeepMeInTheLoop
{
    public class KeepMeInTheLoopService : IKeepMeInTheLoopService
    {
        private const string KeepMeInTheLoopLastSeenDatetime = "KeepMeInTheLoopLastSeenDateTime";
        private const string KeepMeInTheLoopHardOptedOut = "KeepMeInTheLoopHardOptedOut";
        private const string KeepMeInTheLoopCancelButtonClicked = "KeepMeInTheLoopCancelButtonClicked";
        private const string OnboardingKeepMeInTheLoopLastSeenDatetime = "OnboardingKeepMeInTheLoopLastSeenDatetime";

        private readonly IKeyValueStorageService _keyValueStorageService;
        private readonly IFeatureService _featureService;
        private readonly INotificationPermissionService _notificationPermissionService;
        private readonly IAppValueProvider _appValueProvider;

        public KeepMeInTheLoopService(
            IKeyValueStorageService keyValueStorageService,
            IFeatureService featureService,
            INotificationPermissionService notificationPermissionService,
            IAppValueProvider appValueProvider)
        {
            _keyValueStorageService = keyValueStorageService;
            _featureService = featureService;
            _notificationPermissionService = notificationPermissionService;
            _appValueProvider = appValueProvider;
        }

        /// <summary>
        /// Any value of zero or less falls back to 30 days. For example, 14 stays 14, while 0 or -3
        /// gives 30.
        /// </summary>
        private int KeepMeInTheLoopDelay
        {
            get
            {
                var delayDays = _appValueProvider.OnboardingDelayInDays;
                return delayDays > 0 ? delayDays : 30;
            }
        }

        public async Task<bool> ShouldDisplayKeepMeInTheLoopBannerAsync()
        {
            // When the feature is inactive the method returns false without touching storage or
            // the permission service.
            var isActive = _featureService.IsFeatureActive("KeepMeInTheLoop", null);
            if (isActive)
            {
                var outsideOfDelay = await CheckOutsideOfDelayAsync().ConfigureAwait(false);
                var notificationsGranted = await _notificationPermissionService.GetCurrentStatusAsync().ConfigureAwait(false) == NotificationPermissionStatus.Granted;
                // Permission granted means false. Otherwise, once the delay has passed (say 40
                // days since the last dismissal with a 30-day delay) the banner shows whatever the
                // cancel flag holds. Inside the delay (say 5 days) it shows only if the last
                // dismissal was not a cancel. Because `||` short-circuits, the cancel flag is read
                // only inside the delay.
                return !notificationsGranted && (outsideOfDelay || !await _keyValueStorageService.UserAccountGetAsync<bool>(KeepMeInTheLoopCancelButtonClicked, false));
            }

            return false;
        }

        public async Task DidDismissKeepMeInTheLoopBannerAsync(bool userCancelled)
        {
            var lastSeenDatetime = DateTime.UtcNow;
            // Both the cancel flag and the timestamp are overwritten on every dismissal, so only
            // the latest dismissal counts.
            await _keyValueStorageService.UserAccountInsertAsync(KeepMeInTheLoopCancelButtonClicked, userCancelled);
            await _keyValueStorageService.UserAccountInsertAsync(KeepMeInTheLoopLastSeenDatetime, lastSeenDatetime);
        }

        private async Task<bool> CheckOutsideOfDelayAsync()
        {
            // `DateTime.MinValue` is the default for a missing entry and means the banner was
            // never dismissed, so the delay is treated as passed.
            DateTime lastSeenDatetime = await _keyValueStorageService.UserAccountGetAsync(KeepMeInTheLoopLastSeenDatetime, DateTime.MinValue);

            if (lastSeenDatetime == DateTime.MinValue)
            {
                return true;
            }

            // `TotalDays` is fractional, so with a 30-day delay, 29.9 days gives false and 30.0
            // gives true.
            return (DateTime.UtcNow - lastSeenDatetime).TotalDays >= KeepMeInTheLoopDelay;
        }

        public async Task DidDismissOnboardingKeepMeInTheLoopAsync()
        {
            var lastSeenDatetime = DateTime.UtcNow;
            await _keyValueStorageService.UserAccountInsertAsync(OnboardingKeepMeInTheLoopLastSeenDatetime, lastSeenDatetime);
        }

        public async Task<bool> ShouldDisplayOnboardingKeepMeInTheLoopAsync()
        {
            DateTime lastSeenDatetime = await _keyValueStorageService.UserAccountGetAsync(OnboardingKeepMeInTheLoopLastSeenDatetime, DateTime.MinValue);

            // A prompt never dismissed is shown at once, without checking the permission status.
            if (lastSeenDatetime == DateTime.MinValue)
            {
                return true;
            }

            var numberOfDays = (DateTime.UtcNow - lastSeenDatetime).TotalDays;
            var permissionsStillNeeded = await _notificationPermissionService.GetCurrentStatusAsync() != NotificationPermissionStatus.Granted;
            // Both conditions must hold: 31 days elapsed but permission granted gives false.
            return numberOfDays >= KeepMeInTheLoopDelay && permissionsStillNeeded;
        }

        public async Task DidHardOptOutKeepMeInTheLoopAsync()
        {
            // Only a true value is written here; no method in this class resets it.
            await _keyValueStorageService.UserAccountInsertAsync(KeepMeInTheLoopHardOptedOut, true);
        }

        public async Task<bool> ShouldDisplaySettingsAsync()
        {
            // Settings are offered only after a hard opt-out has been recorded; with no stored
            // value the result is false.
            var hardOptedOut = await _keyValueStorageService.UserAccountGetAsync<bool>(KeepMeInTheLoopHardOptedOut, false);
            return hardOptedOut;
        }
    }
}
