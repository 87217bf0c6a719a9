using System;
using System.Threading.Tasks;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.KeepMeInTheLoop;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using TinyMessenger;
using Inbox = AlmeTix.Shared.Constants.AnalyticsConstants.Inbox;

namespace AlmeTix.Shared.Exponea.AppInbox
{
    /// <summary>
    /// The app inbox screen: loads the customer's messages, marks them read, deletes them, opens
    /// their HTML content and tracks what the customer does with them.
    /// </summary>
    public class AppInboxViewModel : ObservableObject
    {
        private readonly IExponeaAppInboxService _appInboxService;
        private readonly INotificationPermissionService _notificationPermissionService;
        private readonly IExponeaTrackingService _exponeaTrackingService;
        private readonly IAnalyticsService _analyticsService;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly ILoggingProvider _loggingProvider;

        private bool _isExponeaServiceUnavailable;
        private bool? _hasPushNotificationsPermissions;

        public AppInboxViewModel(IExponeaAppInboxService appInboxService, INotificationPermissionService notificationPermissionService,
            IExponeaTrackingService exponeaTrackingService, IAnalyticsService analyticsService, ITinyMessengerHub messengerHub,
            ITranslationProvider translationProvider, ILoggingProvider loggingProvider, IKeepMeInTheLoopViewManager keepMeInTheLoopViewManager)
        {
            _appInboxService = appInboxService;
            _notificationPermissionService = notificationPermissionService;
            _exponeaTrackingService = exponeaTrackingService;
            _analyticsService = analyticsService;
            _messengerHub = messengerHub;
            _loggingProvider = loggingProvider;
            KeepMeInTheLoopViewManager = keepMeInTheLoopViewManager;
            Title = translationProvider.Translate("Inbox");
        }

        public string Title { get; }

        public ObservableRangeCollection<ExponeaAppInboxMessage> Messages { get; } = new ObservableRangeCollection<ExponeaAppInboxMessage>();

        /// <summary>
        /// Shows the push notifications prompt when it is not granted.
        /// </summary>
        public IKeepMeInTheLoopViewManager KeepMeInTheLoopViewManager { get; }

        public bool IsExponeaServiceUnavailable
        {
            get => _isExponeaServiceUnavailable;
            private set => SetProperty(ref _isExponeaServiceUnavailable, value);
        }

        /// <summary>
        /// Null until the permission has been asked for.
        /// </summary>
        public bool? HasPushNotificationsPermissions
        {
            get => _hasPushNotificationsPermissions;
            private set => SetProperty(ref _hasPushNotificationsPermissions, value);
        }

        /// <summary>
        /// Fetches the messages afresh; a service that fails or answers nothing leaves the inbox
        /// unavailable.
        /// </summary>
        public async Task InitializeAsync()
        {
            HasPushNotificationsPermissions = await _notificationPermissionService.GetCurrentStatusAsync() == NotificationPermissionStatus.Granted;

            try
            {
                var messages = await _appInboxService.GetMessagesAsync(true);
                Messages.Clear();
                foreach (var message in messages)
                {
                    Messages.Add(message);
                }

                IsExponeaServiceUnavailable = false;
            }
            catch (Exception e)
            {
                _loggingProvider.TrackError(nameof(AppInboxViewModel), e.Message, e);
                IsExponeaServiceUnavailable = true;
            }
        }

        public async Task MarkAppInboxMessageAsReadAsync(ExponeaAppInboxMessage message)
        {
            _analyticsService.SendEventToFirebase(Inbox.EventNameInbox, Inbox.ParameterInboxMessage, Inbox.ExpectedValueRead);
            await _appInboxService.MarkAppInboxMessageAsReadAsync(message);
            message.IsRead = true;
        }

        /// <summary>
        /// The row has already left Messages (the swipe removes it); this removes it from the inbox.
        /// </summary>
        public async Task DeleteMessageAsync(ExponeaAppInboxMessage message)
        {
            _analyticsService.SendEventToFirebase(Inbox.EventNameInbox, Inbox.ParameterInboxMessage, Inbox.ExpectedValueDelete);
            await _appInboxService.DeleteMessageAsync(message);
        }

        /// <summary>
        /// Asks the app to show the message's HTML content in a web view.
        /// </summary>
        public void OpenExponeaWebView(ExponeaAppInboxMessage message)
        {
            _messengerHub.Publish(new LaunchExponeaAppInboxWebViewSelectorMessage(this, message));
        }

        public void TrackDeepLinkEvent(ExponeaAppInboxMessage message)
        {
            _exponeaTrackingService.TrackAppInboxEvent(message, message.Attributes);
        }

        /// <summary>
        /// The header's bell button opened the inbox.
        /// </summary>
        public void TrackBellIconClick()
        {
            _analyticsService.SendEventToFirebase(Inbox.EventNameHeader, Inbox.ParameterAction, Inbox.ExpectedValueInbox);
        }
    }

    /// <summary>
    /// Opens an inbox message's HTML content in the app's web view.
    /// </summary>
    public class LaunchExponeaAppInboxWebViewSelectorMessage : ITinyMessage
    {
        public LaunchExponeaAppInboxWebViewSelectorMessage(object sender, ExponeaAppInboxMessage exponeaAppInboxMessage)
        {
            Sender = sender;
            ExponeaAppInboxMessage = exponeaAppInboxMessage;
        }

        public object Sender { get; }

        public ExponeaAppInboxMessage ExponeaAppInboxMessage { get; }
    }
}
