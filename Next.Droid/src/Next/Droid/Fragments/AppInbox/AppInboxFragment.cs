/*
 * Hosts the app inbox screen. It binds the view model's message list to a RecyclerView with
 * swipe-to-delete and switches between the list, empty, unavailable and enable-notifications views
 * from view model state. Taps open either a deep link or an HTML web view. The constructor
 * subscribes to the view model before any view exists; OnCreateView then finds the views, builds
 * the adapter and starts loading. Deep links are resolved through the Branch URL API, and the
 * canonical URL is published on the messenger hub.
 */
using System;
using System.ComponentModel;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Next.Droid.Platform.Controls;
using Next.Droid.KeepMeInTheLoop;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Services.NavigationUrlParser;
using AlmeTix.Shared;
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure.Network;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.Models.Styles;
using AlertDialog = Android.App.AlertDialog;
using ColorExtensions = Xamarin.Forms.Platform.Android.ColorExtensions;
using Resource = Next.Droid.Resource;
using System.Collections.Specialized;
using TinyMessenger;

namespace Next.Droid.Fragments.AppInbox
{
    public class AppInboxFragment : BaseFragment
    {
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IHttpClientFactory _httpClientFactory = Ioc.Default.GetRequiredService<IHttpClientFactory>();
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();

        private RecyclerView _appInboxRecyclerView;
        private AppInboxAdapter _appInboxAdapter;
        private LinearLayoutManager _layoutManager;
        private Button _enableNotificationsButton;
        private Button _enableNotificationsEmptyButton;
        private LinearLayout _inboxUnavailableView;
        private LinearLayout _inboxNotificationsLayout;
        private TextViewWithCustomFont _inboxUnavailableTextView;
        private TextViewWithCustomFont _inboxEmptyTextView;
        private LinearLayout _inboxEmptyView;
        /// <summary>
        /// Passed in through the constructor; its Messages collection is the one list read by the
        /// adapter, the swipe controller and the visibility logic.
        /// </summary>
        private readonly AppInboxViewModel _viewModel;

        protected override int LayoutResource => Resource.Layout.fragment_app_inbox;

        public AppInboxFragment(AppInboxViewModel viewModel)
        {
            _viewModel = viewModel;
            // Subscribed in the constructor, so events can arrive before OnCreateView has found
            // the views.
            _viewModel.PropertyChanged += ViewModelOnPropertyChanged;
            _viewModel.Messages.CollectionChanged += MessagesOnCollectionChanged;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _appInboxRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.appInboxRecyclerView);
            _inboxNotificationsLayout = view.FindViewById<LinearLayout>(Resource.Id.inboxNotificationsLayout);
            _enableNotificationsButton = view.FindViewById<Button>(Resource.Id.enableNotificationsButton);
            _enableNotificationsEmptyButton = view.FindViewById<Button>(Resource.Id.enableNotificationsEmptyButton);
            _inboxUnavailableView = view.FindViewById<LinearLayout>(Resource.Id.inboxUnavailableView);
            _inboxUnavailableTextView = view.FindViewById<TextViewWithCustomFont>(Resource.Id.inboxUnavailableTextView);
            _inboxEmptyView = view.FindViewById<LinearLayout>(Resource.Id.inboxEmptyView);
            _inboxEmptyTextView = view.FindViewById<TextViewWithCustomFont>(Resource.Id.inboxEmptyTextView);
            _layoutManager = new LinearLayoutManager(Activity, RecyclerView.Vertical, false);
            _appInboxRecyclerView.SetLayoutManager(_layoutManager);
            HidePrimaryNavigation = true;

            Title = _viewModel.Title;

            // The adapter exists before InitializeAsync starts, so the collection handler, which
            // ignores changes while the adapter is null, does not miss the first load.
            SetUpRecyclerViewAdapter();
            ApplyStyles();
            ApplyHandlers();
            // Not awaited: OnCreateView returns at once, and results reach the screen through the
            // PropertyChanged and CollectionChanged handlers.
            _viewModel.InitializeAsync().FireAndForget();

            var deleteActionText = _translationProvider.Translate("Delete");
            var backgroundColor = ColorExtensions.ToAndroid(_colorResources.ErrorMainColor);

            // Works on the same Messages collection as the adapter and is handed RemoveMessage as
            // its delete callback, together with the translated label and error color.
            var swipeController = new SwipeController(_viewModel.Messages, RemoveMessage, deleteActionText, backgroundColor);
            var touchHelper = new ItemTouchHelper(swipeController);

            touchHelper.AttachToRecyclerView(_appInboxRecyclerView);

            // Each decoration draw pass, which Android runs before the rows are drawn, is
            // forwarded to the swipe controller's OnDraw.
            _appInboxRecyclerView.AddItemDecoration(new RecyclerItemDecoration(canvas => { swipeController.OnDraw(canvas); }));

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            SynchroniseToolbarAndMegaNav();
            // Applied on every resume, not only at creation, so the toolbar shows this screen's
            // title again once it is back in front.
            UpdateToolbar(_viewModel.Title);
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateViewsVisibility();
        }

        private void MessagesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Collection events that come before OnCreateView are dropped. The adapter later reads
            // the full list anyway, because it holds the same collection.
            if (_appInboxAdapter == null)
            {
                return;
            }

            _appInboxAdapter.NotifyDataSetChanged();
            UpdateViewsVisibility();
        }

        private void SetUpRecyclerViewAdapter()
        {
            _appInboxAdapter = new AppInboxAdapter(_viewModel.Messages, OpenMessage);
            _appInboxRecyclerView.SetAdapter(_appInboxAdapter);
        }

        private void ApplyHandlers()
        {
            _enableNotificationsButton.Click += EnableNotificationsButtonOnClick;
            _enableNotificationsEmptyButton.Click += EnableNotificationsButtonOnClick;
        }

        private void RemoveMessage(ExponeaAppInboxMessage e)
        {
            // Not awaited; the adapter is refreshed once the view model changes Messages and the
            // collection handler runs.
            _viewModel.DeleteMessageAsync(e).FireAndForget();
        }

        private void OpenMessage(ExponeaAppInboxMessage exponeaAppInboxMessages)
        {
            // Marking as read starts first and runs independently of navigation. A non-blank
            // DeepLink takes priority over ContentHtml, and a message with neither is only marked
            // read.
            _viewModel.MarkAppInboxMessageAsReadAsync(exponeaAppInboxMessages).FireAndForget();
            if (!string.IsNullOrWhiteSpace(exponeaAppInboxMessages.DeepLink))
            {
                OpenDeepLinkAsync(exponeaAppInboxMessages).FireAndForget();
            }
            else if (!string.IsNullOrWhiteSpace(exponeaAppInboxMessages.ContentHtml))
            {
                _viewModel.OpenExponeaWebView(exponeaAppInboxMessages);
            }
        }

        private async Task OpenDeepLinkAsync(ExponeaAppInboxMessage exponeaAppInboxMessages)
        {
            _viewModel.TrackDeepLinkEvent(exponeaAppInboxMessages);
            // A null DeepLink becomes an empty string so that Uri.EscapeDataString is never given
            // null.
            var deeplinkUrl = await DecodeBranchDeepLinkAsync(exponeaAppInboxMessages.DeepLink ?? string.Empty);
            // The decoder returns null when the response lacks a data object or canonical URL, and
            // an empty string after an error; both cases end here without navigation.
            if (deeplinkUrl != null)
            {
                var url = deeplinkUrl;
                if (!string.IsNullOrWhiteSpace(url))
                {
                    // Navigation is left to whichever subscriber handles DeepLinkMessage on the
                    // hub, with the URL marked as external web.
                    _messengerHub.PublishAsync(new DeepLinkMessage(url, NavigationUrlType.ExternalWeb));
                }
            }
        }

        private async Task<string> DecodeBranchDeepLinkAsync(string deepLink)
        {
            try
            {
                var branchKey = Resources.GetString(Resource.String.branch_key);
                // The deep link is percent-escaped so that its own query characters stay inside
                // the url parameter.
                var url = $"https://api2.branch.io/v1/url?url={Uri.EscapeDataString(deepLink)}&branch_key={branchKey}";
                var httpClient = _httpClientFactory.CreateHttpClient();
                var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, url);
                var response = await httpClient.SendAsync(httpRequestMessage);
                // A body without a data object gives a null result through the null-conditional
                // chain.
                var branchData = JsonConvert.DeserializeObject<BranchResponse>(await response.Content.ReadAsStringAsync());
                return branchData?.Data?.CanonicalUrl;
            }
            catch (Exception e)
            {
                // Failures in resource lookup, the request or parsing are logged under this class
                // name and turned into an empty string.
                _loggingProvider.TrackError(GetType().Name, e.Message, e);
            }

            return string.Empty;
        }

        private void EnableNotificationsButtonOnClick(object sender, EventArgs e)
        {
            // Only the concrete KeepMeInTheLoopViewManager is handled; any other implementation,
            // or null, makes the tap do nothing.
            if (_viewModel.KeepMeInTheLoopViewManager is KeepMeInTheLoopViewManager keepMeInTheLoopViewManager)
            {
                keepMeInTheLoopViewManager.Init(Activity);
                keepMeInTheLoopViewManager.DisplayNotificationSummaryPage();
            }
        }

        private void ApplyStyles()
        {
            _buttonStyleApplicator.ApplyStyle(_enableNotificationsButton, ControlStyleIds.InboxEnableNotificationsButton);
            _buttonStyleApplicator.ApplyStyle(_enableNotificationsEmptyButton, ControlStyleIds.InboxEnableNotificationsButton);
            _enableNotificationsButton.Text = _translationProvider.Translate("Enable Push Notifications");
            _enableNotificationsEmptyButton.Text = _enableNotificationsButton.Text;
            _inboxUnavailableTextView.Text = _translationProvider.Translate("Your app inbox is currently unavailable.");
            _inboxEmptyTextView.Text = _translationProvider.Translate("You have no messages");
        }

        /// <summary>
        /// Example: with the service reachable, no messages and push permission not granted, the
        /// empty view and the empty-state button show and the list is hidden. With messages, the
        /// list and the notifications layout show instead. When the service is unavailable, every
        /// other view here is hidden. A value other than true for HasPushNotificationsPermissions
        /// counts as not granted.
        /// </summary>
        private void UpdateViewsVisibility()
        {
            _inboxUnavailableView.Visibility = _viewModel.IsExponeaServiceUnavailable
                ? ViewStates.Visible
                : ViewStates.Gone;

            _appInboxRecyclerView.Visibility = _viewModel.Messages.Count > 0 && !_viewModel.IsExponeaServiceUnavailable
                ? ViewStates.Visible
                : ViewStates.Gone;

            _inboxEmptyView.Visibility = _viewModel.Messages.Count == 0 && !_viewModel.IsExponeaServiceUnavailable
                ? ViewStates.Visible
                : ViewStates.Gone;

            _inboxNotificationsLayout.Visibility = _viewModel.HasPushNotificationsPermissions != true && _viewModel.Messages.Count > 0 &&
                                                   !_viewModel.IsExponeaServiceUnavailable
                ? ViewStates.Visible
                : ViewStates.Gone;

            _enableNotificationsEmptyButton.Visibility = _viewModel.HasPushNotificationsPermissions != true &&
                                                         !_viewModel.IsExponeaServiceUnavailable
                ? ViewStates.Visible
                : ViewStates.Gone;
        }

        /// <summary>
        /// Forwards OnDraw to a delegate so that code outside the RecyclerView type hierarchy can
        /// paint on the list canvas beneath the rows.
        /// </summary>
        private class RecyclerItemDecoration : RecyclerView.ItemDecoration
        {
            private readonly Action<Canvas> _action;

            public RecyclerItemDecoration(Action<Canvas> action)
            {
                _action = action;
            }

            public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
            {
                _action.Invoke(c);
            }
        }

        /// <summary>
        /// Keeps only the canonical URL from the Branch response; JsonProperty maps the
        /// dollar-prefixed key, which a C# name cannot hold.
        /// </summary>
        public class Data
        {
            [JsonProperty("$canonical_url")]
            public string CanonicalUrl { get; set; }
        }

        public class BranchResponse
        {
            public Data Data { get; set; }
        }
    }
}
