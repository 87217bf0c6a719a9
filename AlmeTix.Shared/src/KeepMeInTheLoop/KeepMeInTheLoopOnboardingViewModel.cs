using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.InAppMessage;

namespace AlmeTix.Shared.KeepMeInTheLoop
{
    /// <summary>
    /// First-run screen offering push notifications. Enable asks the system (the hosting activity
    /// goes on from the permission result); Not now records the dismissal. Either way the flow
    /// ends through OnboardingKeepMeInTheLoopCompleted unless the system prompt is showing.
    /// </summary>
    public class KeepMeInTheLoopOnboardingViewModel : BaseViewModel, IHasTitle
    {
        private readonly INotificationPermissionService _notificationPermissionService;
        private readonly IKeepMeInTheLoopService _keepMeInTheLoopService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IClientSession _clientSession;
        private readonly IAppValueProvider _valueProvider;
        private readonly ITranslationProvider _translationProvider;
        private readonly IStringProvider _stringProvider;

        public KeepMeInTheLoopOnboardingViewModel(INotificationPermissionService notificationPermissionService,
            IKeepMeInTheLoopService keepMeInTheLoopService, IAnalyticsService analyticsService, IClientSession clientSession,
            IAppValueProvider valueProvider, ITranslationProvider translationProvider, IStringProvider stringProvider)
        {
            _notificationPermissionService = notificationPermissionService;
            _keepMeInTheLoopService = keepMeInTheLoopService;
            _analyticsService = analyticsService;
            _clientSession = clientSession;
            _valueProvider = valueProvider;
            _translationProvider = translationProvider;
            _stringProvider = stringProvider;

            Actions = new List<InAppMessageAction> {
                new InAppMessageAction {Title = _stringProvider.KeepMeInTheLoopSummaryEnableText, AutomationId = "EnableNotificationButton", IsPrimaryButton = true, Command= new AsyncRelayCommand(EnableNotificationsAsync)},
                new InAppMessageAction {Title = _stringProvider.KeepMeInTheLoopSummaryNotNowText, AutomationId = "NotNowButton", IsPrimaryButton = false, Command= new AsyncRelayCommand(NotNowAsync)}
            };
        }

        public Action OnboardingKeepMeInTheLoopCompleted { get; set; }

        public string Title => string.Empty;

        public string Image => _clientSession.AppConfig?.CdnUrl + "/Common/Items/Default/Default/" + _valueProvider.KeepMeInTheLoopImagePath;

        public string Message => string.Format(_translationProvider.Translate("You need to enable push notifications so we can inform you about the {0} Sale, new collection launches, promotions and more... \n\nYou can change your communication preferences at any time in settings."), _stringProvider.AppName);

        public IReadOnlyList<InAppMessageAction> Actions { get; }

        private async Task NotNowAsync()
        {
            _analyticsService.SendEventToFirebase("KMITL", "CTA", "not_now");
            await _keepMeInTheLoopService.DidDismissOnboardingKeepMeInTheLoopAsync();
            OnboardingKeepMeInTheLoopCompleted?.Invoke();
        }

        private async Task EnableNotificationsAsync()
        {
            _analyticsService.SendEventToFirebase("KMITL", "CTA", "enable_notifications");
            await _keepMeInTheLoopService.DidDismissOnboardingKeepMeInTheLoopAsync();

            // The system prompt's answer comes back to the hosting activity, which then goes on.
            _notificationPermissionService.IsOnboarding = true;
            if (await _notificationPermissionService.GetCurrentStatusAsync() != NotificationPermissionStatus.Granted
                && _notificationPermissionService.CanRequest)
            {
                await _notificationPermissionService.RequestAsync();
                return;
            }

            OnboardingKeepMeInTheLoopCompleted?.Invoke();
        }
    }
}
