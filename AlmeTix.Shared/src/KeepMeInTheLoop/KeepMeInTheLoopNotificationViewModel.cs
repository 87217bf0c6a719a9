/*
 * View model for a screen that tells the user how to turn on notifications in the system settings.
 * It supplies a message, three steps and a hero image URL, each chosen by
 * `Device.RuntimePlatform`. Any platform other than "Android" gets the iOS wording and image. Text
 * goes through the translation provider on each property read. Its single action first dismisses
 * the notification pages through the view manager, then opens the settings UI and records an
 * analytics event. `BackCommand` asks the same view manager to navigate back.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.ViewModels.InAppMessage;
using Xamarin.Forms;

namespace AlmeTix.Shared.KeepMeInTheLoop
{
    public class KeepMeInTheLoopNotificationViewModel : BaseViewModel
    {
        private readonly IKeepMeInTheLoopViewManager _keepMeInTheLoopViewManager;
        private readonly IEssentials _essentials;
        private readonly ITranslationProvider _translationProvider;
        private readonly IClientSession _clientSession;
        private readonly IAnalyticsService _analyticsService;
        private readonly IStringProvider _stringProvider;

        public IReadOnlyList<InAppMessageAction> Actions { get; }

        public string Image => NotificationImage();

        /// <summary>
        /// The translated template is formatted with the app name. The formatted sentence is then
        /// passed through `Translate` a second time before it is returned.
        /// </summary>
        public string Message => _translationProvider.Translate(
            Device.RuntimePlatform == "Android" ?
                string.Format(_translationProvider.Translate("To get notifications from {0}, you’ll need to turn them on in your Settings. \n\nHere's how:"), _stringProvider.AppName) :
                string.Format(_translationProvider.Translate("To get notifications from {0}, you’ll need to turn them on in your iOS Settings. \n\nHere's how:"), _stringProvider.AppName));

        public string BulletPoint1 => _translationProvider.Translate(
            Device.RuntimePlatform == "Android" ?
               "Open Settings" :
               "Open iOS Settings");

        public string BulletPoint2 => _translationProvider.Translate("Tap 'Notifications'");
        public string BulletPoint3 => _translationProvider.Translate("Turn 'Allow Notifications' on");
        public ICommand BackCommand { get; }

        public KeepMeInTheLoopNotificationViewModel(IKeepMeInTheLoopViewManager keepMeInTheLoopViewManager,
                                                    IEssentials essentials,
                                                    ITranslationProvider translationProvider,
                                                    IClientSession clientSession,
                                                    IAnalyticsService analyticsService,
                                                    IStringProvider stringProvider)
        {
            _keepMeInTheLoopViewManager = keepMeInTheLoopViewManager;
            _essentials = essentials;
            _translationProvider = translationProvider;
            _clientSession = clientSession;
            _analyticsService = analyticsService;
            _stringProvider = stringProvider;

            BackCommand = new RelayCommand<object>(Back);

            // The list always holds exactly one action. It is marked primary and runs
            // `OpenNotificationSettingsAsync`.
            Actions = new List<InAppMessageAction>
            {
                new InAppMessageAction
                {
                    Title = _translationProvider.Translate("Open Settings"),
                    AutomationId = "SettingsButton",
                    IsPrimaryButton = true,
                    Command = new AsyncRelayCommand(OpenNotificationSettingsAsync),
                },
            };
        }

        private async Task OpenNotificationSettingsAsync()
        {
            // Dismissal is awaited before settings open, so the pages are closed first. If
            // dismissal throws, settings are not shown and no analytics event is sent.
            await _keepMeInTheLoopViewManager.DismissNotificationPagesAsync();
            _essentials.ShowSettingsUI();
            _analyticsService.SendEventToFirebase("KMITL", "CTA", "open_settings");
        }

        private void Back(object parameter)
        {
            _keepMeInTheLoopViewManager.NavigateBack();
        }

        private string NotificationImage()
        {
            // Only the exact string "Android" selects the Android image; every other platform
            // falls through to the iOS file.
            string imageName = Device.RuntimePlatform == "Android" ?
                                    "kmitl_settings_hero_android.png" :
                                    "kmitl_settings_hero_ios.png";

            // When `AppConfig` is null, `?.` yields null and concatenation treats it as empty. For
            // example, on iOS the result is then the relative
            // "/Common/Items/Default/Default/apps/keepmeintheloop/kmitl_settings_hero_ios.png".
            return _clientSession.AppConfig?.CdnUrl + "/Common/Items/Default/Default/apps/keepmeintheloop/" + imageName;
        }
    }
}
