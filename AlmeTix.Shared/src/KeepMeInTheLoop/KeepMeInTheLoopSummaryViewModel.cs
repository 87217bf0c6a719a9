/*
 * Backs the summary screen that asks the user to turn on push notifications, with a message naming
 * the app, an image from the CDN and two action buttons. The enable button checks the current
 * permission status first. If permission is granted, it closes the notification pages; if it is
 * denied, it opens the detail page. For any other status, it either closes the pages and asks the
 * system for permission, or opens the settings screen when no request is possible. The back and
 * not-now commands close the pages, and both the enable and not-now actions send an analytics
 * event.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using TinyMessenger;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.InAppMessage;

namespace AlmeTix.Shared.KeepMeInTheLoop
{
    public class KeepMeInTheLoopSummaryViewModel : BaseViewModel
    {
        private readonly IKeepMeInTheLoopViewManager _keepMeInTheLoopViewManager;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly INotificationPermissionService _notificationPermissionService;
        private readonly IEssentials _essentials;
        private readonly ITranslationProvider _translationProvider;
        private readonly IClientSession _clientSession;
        private readonly IAnalyticsService _analyticsService;
        private readonly IAppValueProvider _valueProvider;
        private readonly IStringProvider _stringProvider;

        public ICommand BackCommand { get; }
        public string Image => SummaryImage();

        /// <summary>
        /// The translated text must keep the {0} placeholder, which is filled with the app name;
        /// Message is built again on every read.
        /// </summary>
        public string Message => string.Format(_translationProvider.Translate("You need to enable push notifications so we can inform you about the {0} Sale, new collection launches, promotions and more... \n\nYou can change your communication preferences at any time in settings."), _stringProvider.AppName);

        public IReadOnlyList<InAppMessageAction> Actions { get; }

        public KeepMeInTheLoopSummaryViewModel(IKeepMeInTheLoopViewManager keepMeInTheLoopViewManager,
            ITinyMessengerHub messengerHub,
            INotificationPermissionService notificationPermissionService,
            IEssentials essentials,
            ITranslationProvider translationProvider, IClientSession clientSession, IAnalyticsService analyticsService, IAppValueProvider valueProvider, IStringProvider stringProvider)
        {
            _keepMeInTheLoopViewManager = keepMeInTheLoopViewManager;
            _messengerHub = messengerHub;
            _notificationPermissionService = notificationPermissionService;
            _essentials = essentials;
            _translationProvider = translationProvider;
            _clientSession = clientSession;
            _analyticsService = analyticsService;
            _valueProvider = valueProvider;
            _stringProvider = stringProvider;

            BackCommand = new AsyncRelayCommand(BackAsync);

            // The enable action comes first and is marked primary; the automation ids identify the
            // two buttons for UI automation.
            Actions = new List<InAppMessageAction> {
                new InAppMessageAction {Title = _stringProvider.KeepMeInTheLoopSummaryEnableText, AutomationId = "EnableNotificationButton", IsPrimaryButton = true, Command= new AsyncRelayCommand(EnableNotificationsAsync)},
                new InAppMessageAction {Title = _stringProvider.KeepMeInTheLoopSummaryNotNowText, AutomationId = "NotNowButton", IsPrimaryButton = false, Command= new AsyncRelayCommand(NotNowAsync)}
            };
        }

        private async Task BackAsync()
        {
            await _keepMeInTheLoopViewManager.DismissNotificationPagesAsync();
        }

        private async Task NotNowAsync()
        {
            await _keepMeInTheLoopViewManager.DismissNotificationPagesAsync();

            // The event is sent only after the pages have been dismissed.
            _analyticsService.SendEventToFirebase("KMITL", "CTA", "not_now");
        }

        private async Task EnableNotificationsAsync()
        {
            var currentStatus = await _notificationPermissionService.GetCurrentStatusAsync();
            switch (currentStatus)
            {
                case NotificationPermissionStatus.Granted:
                    await _keepMeInTheLoopViewManager.DismissNotificationPagesAsync();
                    break;
                case NotificationPermissionStatus.Denied:
                    _keepMeInTheLoopViewManager.DisplayNotificationDetailPage();
                    break;
                default:
                    {
                        _notificationPermissionService.IsOnboarding = false;

                        if (_notificationPermissionService.CanRequest)
                        {
                            // The pages close before the system prompt is requested;
                            // ConfigureAwait(false) lets the code that follows, including the
                            // analytics call, continue off the captured context.
                            await _keepMeInTheLoopViewManager.DismissNotificationPagesAsync();
                            await _notificationPermissionService.RequestAsync().ConfigureAwait(false);
                        }
                        else
                        {
                            // When no permission request is possible, the user is sent to the
                            // system settings instead.
                            _essentials.ShowSettingsUI();
                        }
                        break;
                    }
            }

            // The event is sent after any of the three branches, but it is skipped if an awaited
            // call throws.
            _analyticsService.SendEventToFirebase("KMITL", "CTA", "enable_notifications");
        }

        private string SummaryImage()
        {
            // If AppConfig is null, the CDN part is null, which string concatenation treats as
            // empty, so the result begins with the path itself.
            return _clientSession.AppConfig?.CdnUrl + "/Common/Items/Default/Default/" + _valueProvider.KeepMeInTheLoopImagePath;
        }
    }
}
