/*
 * Backs a banner that offers the user notification sign-up, exposing a localized title and
 * message, two commands and a BannerDismissed flag that a bound view can use to hide it. Both
 * commands report the user's choice to the service, set the flag and send an analytics event, and
 * sign-up also opens the notification summary page. After remote-notification registration, a
 * messenger subscription asks the service again and dismisses the banner if it should no longer
 * show.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using TinyMessenger;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages.KeepMeInTheLoop;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.KeepMeInTheLoop
{
    public class KeepMeInTheLoopBannerViewModel : BaseViewModel, IHasTitle, ICmsStorefrontViewModel
    {
        private readonly IKeepMeInTheLoopService _keepMeInTheLoopService;
        private readonly IKeepMeInTheLoopViewManager _keepMeInTheLoopViewManager;
        private readonly IAnalyticsService _analyticsService;
        private readonly IStringProvider _stringProvider;

        public string Message => _stringProvider.KeepMeInTheLoopBannerText;
        public string Title => _stringProvider.KeepMeInTheLoopBannerTitle;

        private bool _bannerDismissed;

        public bool BannerDismissed
        {
            get => _bannerDismissed;
            set => SetProperty(ref _bannerDismissed, value);
        }

        public ICommand DismissBannerCommand { get; }
        public ICommand SendMeNotificationsCommand { get; }

        public KeepMeInTheLoopBannerViewModel(IKeepMeInTheLoopService keepMeInTheLoopService,
            IKeepMeInTheLoopViewManager keepMeInTheLoopViewManager,
            ITinyMessengerHub messengerHub,
            IAnalyticsService analyticsService,
            IStringProvider stringProvider)
        {
            _keepMeInTheLoopService = keepMeInTheLoopService;
            _keepMeInTheLoopViewManager = keepMeInTheLoopViewManager;
            _analyticsService = analyticsService;
            _stringProvider = stringProvider;

            DismissBannerCommand = new RelayCommand(DismissBanner);
            SendMeNotificationsCommand = new RelayCommand(SendMeNotifications);

            // The hub is used only here, so the handler runs for each registration message
            // published after construction.
            messengerHub.Subscribe<RegisteredForRemoteNotificationsMessage>(RegisteredForRemoteNotifications);
        }

        private void RegisteredForRemoteNotifications(RegisteredForRemoteNotificationsMessage message)
        {
            RegisteredForRemoteNotificationsAsync().FireAndForget();
        }

        private async Task RegisteredForRemoteNotificationsAsync()
        {
            var display = await _keepMeInTheLoopService.ShouldDisplayKeepMeInTheLoopBannerAsync();

            // A false answer reuses DismissBanner, so this path also passes true to the service
            // and logs a "close" event, just as a tap on close does.
            if (!display)
            {
                DismissBanner();
            }
        }

        private void DismissBanner()
        {
            // The returned task is not awaited, so the flag and analytics run without waiting for
            // the service call to finish.
            _keepMeInTheLoopService.DidDismissKeepMeInTheLoopBannerAsync(true).ConfigureAwait(false);
            BannerDismissed = true;
            _analyticsService.SendEventToFirebase("KMITL", "CTA", "close");
        }

        private void SendMeNotifications()
        {
            // Passing false, unlike true in DismissBanner, tells the service the banner left
            // because the user chose notifications.
            _keepMeInTheLoopService.DidDismissKeepMeInTheLoopBannerAsync(false).ConfigureAwait(false);
            BannerDismissed = true;
            _keepMeInTheLoopViewManager.DisplayNotificationSummaryPage();
            _analyticsService.SendEventToFirebase("KMITL", "CTA", "send_me_notifications");
        }
    }
}
