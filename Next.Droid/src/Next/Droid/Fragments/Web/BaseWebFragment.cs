/*
 * Hosts a web page inside a fragment. It builds a WebView with zoom, DOM storage, a chrome client,
 * a page client and JavaScript bridges, then loads either a session hand-over URL with its headers
 * or a plain TargetUrl. InitWebViewFragmentAsync asks a service for a redirect, copies its headers
 * except Set-Cookie, rewrites the URL and calls WebViewInitialLoad again. A page may therefore be
 * loaded once from OnViewCreated and once more when the hand-over answers. Events from the page
 * client drive the spinner, the toolbar loading state, the ad refresh and the top buttons, while
 * NavigateBack chooses between going back in history and closing through CloseCallback. On
 * non-tablet devices a global-layout listener pads the container by the height the window loses,
 * which keeps the page above the soft keyboard.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Activity.Result.Contract;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using Next.Droid.UIControllers;
using Next.Droid.WebViewClients;
using TelmeZo.Infrastructure;
using TelmeZo.Services.Interfaces;
using TelmeZo.ViewModels;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using AlmeTix.Android.AndroidInterfaceImplementations.Interfaces;
using AlmeTix.Android.GoogleAds;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.WebViewClients;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using Enumerations = AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.CustomEvents;
using BranchXamarinSDK;

namespace Next.Droid.Fragments.Web
{
    /// <summary>
    /// Implements IWebView over a WebViewViewModel. Subclasses change the hand-over request by
    /// overriding GetSessionTransferTask and the header look by overriding ApplyStyles.
    /// </summary>
    public class BaseWebFragment : BaseViewModelFragment<WebViewViewModel>, IWebView
    {
        /// <summary>
        /// Translated and compared with TitleText in SetPageTitleText, so a fragment opened with
        /// the checkout title keeps it while pages report their own titles.
        /// </summary>
        private const string CheckoutTitle = "Checkout";
        /// <summary>
        /// Each service is resolved from the shared container when the fragment is constructed, not
        /// when its view is built. GetRequiredService throws if a service is not registered, so
        /// construction fails rather than a later call.
        /// </summary>
        private readonly IOrderService _orderService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IOrderService>();
        private readonly IFeatureService _featureService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IAppValueProvider _valueProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly ITranslationProvider _translationProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly AlmeTix.Shared.Infrastructure.IKeychainService _keychainService = AlmeTix.Shared.Ioc.Default.GetRequiredService<AlmeTix.Shared.Infrastructure.IKeychainService>();
        private readonly IClientSession _clientSession = AlmeTix.Shared.Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IColorResources _colorResources = AlmeTix.Shared.Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IControlStyleProvider _styleProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IControlStyleProvider>();
        /// <summary>
        /// Last value passed to SetLoading. OnCreateView and OnResume replay it to the toolbar, so
        /// the indicator survives a view rebuild or a resume.
        /// </summary>
        private bool _isLoading;
        private NextLoadingSpinnerView _loadingView;
        private ImageButton _leftImageButton;
        private FrameLayout _adViewContainer;
        protected BaseWebViewClient WebViewClient { get; set; }
        /// <summary>
        /// When non-empty, WebViewInitialLoad loads this in preference to TargetUrl.
        /// </summary>
        protected string TransferSessionUrl { get; set; }
        /// <summary>
        /// Loaded directly only when there is no TransferSessionUrl; otherwise it is handed to the
        /// page client to open after the hand-over page.
        /// </summary>
        public string TargetUrl { get; set; }
        protected TextView PageTitleTextView { get; set; }
        /// <summary>
        /// URL recorded by the PageLoaded handler. Client_PageFinished checks it instead of
        /// WebView.Url when deciding whether a login page is showing.
        /// </summary>
        private string _lastLoadedPage;
        protected WebView WebView { get; set; }
        /// <summary>
        /// Extra request headers sent with each initial load. InitWebViewFragmentAsync replaces
        /// them wholesale once a hand-over succeeds.
        /// </summary>
        protected IDictionary<string, string> Headers { get; set; }
        public string TitleText { get; set; }
        /// <summary>
        /// Inflated once and kept. OnCreateView reuses it when the fragment's view is recreated, so
        /// the setup work only runs on the first call.
        /// </summary>
        public View ContainerView { get; set; }
        /// <summary>
        /// Bottom edge of the visible window frame, measured when the view was first built.
        /// TreeObserver_GlobalLayout compares later frames against it to detect the keyboard.
        /// </summary>
        public int OriginalFrameDimensionsBottom { get; set; }
        public ViewGroup.LayoutParams OriginalLayoutParams { get; set; }
        public int HeightOffset { get; set; }
        /// <summary>
        /// True while keyboard padding is applied, so the padding is cleared only once when the
        /// keyboard goes away.
        /// </summary>
        public bool KeyboardShown { get; set; }
        public TextView CloseButton { get; set; }
        public RelativeLayout WebViewContainer { get; set; }

        public delegate void CloseFunction();

        /// <summary>
        /// Invoked by the close button, by a close request from the page client and by NavigateBack
        /// when the flow should end. The owner decides how the fragment goes away.
        /// </summary>
        public CloseFunction CloseCallback { get; set; }

        /// <summary>
        /// Called by NavigateBack when the WebView has no back history and its URL contains
        /// OrderTracking.
        /// </summary>
        public Action ReloadAccountAction { get; set; }

        /// <summary>
        /// When true, backing out of a post-login page closes through CloseCallback instead of
        /// navigating back.
        /// </summary>
        public bool IsFullScreen { get; set; }

        protected override int LayoutResource => Resource.Layout.fragment_base_webview;

        public override bool AdsSupported => false;

        protected View Separator;
        protected RelativeLayout HeaderbarView { get; set; }

        /// <summary>
        /// When no client is given, ConfigureWebView creates a CustomWebViewClient once the view
        /// exists.
        /// </summary>
        public BaseWebFragment(BaseWebViewClient viewClient = null)
        {
            WebViewClient = viewClient;
        }

        /// <summary>
        /// Starts with a known hand-over URL and headers, so WebViewInitialLoad can load them
        /// without InitWebViewFragmentAsync.
        /// </summary>
        public BaseWebFragment(string transferSessionUrl, IDictionary<string, string> headers, BaseWebViewClient viewClient = null)
        {
            WebViewClient = viewClient;
            Headers = headers;
            TransferSessionUrl = transferSessionUrl;
        }

        /// <summary>
        /// Overridable source of the redirect. The base version transfers the session to the
        /// account, while CheckoutPhoneWebFragment transfers it to checkout.
        /// </summary>
        public virtual Task<RedirectData> GetSessionTransferTask()
        {
            return _orderService.TransferSessionToAccount();
        }

        private async Task<RedirectData> TransferSessionRequestAsync()
        {
            var transferSessionTask = GetSessionTransferTask();
            await AlmeTix.Shared.Infrastructure.TaskRunner.RunSafe(transferSessionTask);
            // The task's status is checked instead of reading Result directly, so a faulted or
            // cancelled request gives null rather than rethrowing from Result.
            if (transferSessionTask.IsCompleted && !transferSessionTask.IsFaulted && !transferSessionTask.IsCanceled)
            {
                return transferSessionTask.Result;
            }
            else
            {
                return null;
            }
        }

        protected async Task InitWebViewFragmentAsync()
        {
            // A null result leaves Headers, both URLs and the page untouched.
            var orderTransferResponseMessage = await TransferSessionRequestAsync();
            if (orderTransferResponseMessage != null)
            {
                // Replaced, not merged, so headers passed to the constructor are dropped once a
                // hand-over succeeds.
                Headers = new Dictionary<string, string>();
                foreach (var header in orderTransferResponseMessage.Headers)
                {
                    // Set-Cookie is kept out of the request headers; every other header is copied.
                    if (header.Key != "Set-Cookie")
                    {
                        // Multi-valued headers are joined with no separator: values a and b become
                        // "ab".
                        var sb = new StringBuilder();
                        foreach (var value in header.Value)
                        {
                            sb.Append(value);
                        }
                        Headers.Add(header.Key, sb.ToString());
                    }
                }

                var url = orderTransferResponseMessage.RedirectUri.AbsoluteUri;
                if (_featureService.IsFeatureActive("EnforceRemovalOfAppDomain"))
                {
                    url = url.Replace("app.", "www.");
                }
                // The base URL becomes everything before the first "secure". For a URL whose path
                // starts with /secure/, that is the scheme, the host and the trailing slash.
                // BaseUrl is set on the type, so every CustomWebViewClient shares it.
                if (url.Contains("secure") && WebViewClient is CustomWebViewClient customWebViewClient)
                {
                    CustomWebViewClient.BaseUrl = url.Substring(0, url.IndexOf("secure"));
                }
                TransferSessionUrl = url;

                // The audience-segment cookie is set only for checkout URLs and only when the
                // session holds a non-blank segment. It is keyed by the URL's host.
                if (!string.IsNullOrWhiteSpace(_clientSession.AppCookies?.ManualAudienceSegment)
                    && TransferSessionUrl.Contains("checkout"))
                {
                    var uri = new Uri(TransferSessionUrl);
                    if (uri != null)
                    {
                        CookieManager.Instance.SetCookie(uri.Host, $"MASId=ID={_clientSession.AppCookies?.ManualAudienceSegment}");
                    }
                }

                // The target opens after the hand-over: OnViewCreated may already have loaded it
                // directly, and if that page finished first it used up the client's copy, which
                // left the hand-over's page on screen.
                if (WebViewClient != null && !string.IsNullOrEmpty(TargetUrl))
                {
                    WebViewClient.TargetUrl = TargetUrl;
                }

                // Loads the rewritten hand-over URL with the new headers. This can be a second
                // load after the one from OnViewCreated.
                WebViewInitialLoad();
            }
        }

        /// <summary>
        /// The first call inflates and configures everything. Later calls, when the view is
        /// recreated, return the same ContainerView, so the WebView, its state and its listeners
        /// are kept.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (ContainerView == null)
            {
                ContainerView = inflater.Inflate(LayoutResource, container, false);

                FindViews();
                HeightOffset = 0;
                var windowVisibleDisplayFrame = new Rect();
                ContainerView.GetWindowVisibleDisplayFrame(windowVisibleDisplayFrame);
                // Baseline for keyboard detection, taken while the view is first built.
                OriginalFrameDimensionsBottom = windowVisibleDisplayFrame.Bottom;
                // Keyboard padding is wired only outside tablet mode; OnPause and OnResume apply
                // the same check.
                if (DeviceDetail.Current.Client.AppMode != AppMode.Tablet)
                {
                    ContainerView.ViewTreeObserver.GlobalLayout += TreeObserver_GlobalLayout;
                }
                OriginalLayoutParams = ContainerView.LayoutParameters;

                _loadingView.Visibility = ViewStates.Visible;
                _loadingView.SetVisibility(true);

                _leftImageButton.SetImageResource(Resource.Drawable.IcBack);
                PageTitleTextView.Text = TitleText;
                CloseButton.Text = _translationProvider.Translate("Close");

                // Must run after FindViews, because it uses WebView and builds a client bound to
                // it.
                ConfigureWebView();
                WebView.Settings.JavaScriptEnabled = true;

                // Initial scale 100, a wide viewport and overview mode make pages lay out at their
                // declared width. Pinch zoom stays available, but the on-screen zoom buttons are
                // hidden.
                WebView.SetInitialScale(100);
                WebView.Settings.UseWideViewPort = true;
                WebView.Settings.LoadWithOverviewMode = true;
                WebView.Settings.SetSupportZoom(true);
                WebView.Settings.TextZoom = 100;
                WebView.Settings.BuiltInZoomControls = true;
                WebView.Settings.DisplayZoomControls = false;

                base.OnCreateView(inflater, container, savedInstanceState);
            }

            // Runs on every call, so a rebuilt view shows the current loading state.
            if (ToolbarController != null)
            {
                ToolbarController.ShowLoadingIndicator(_isLoading);
            }

            return ContainerView;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // Runs before the base handler. With neither URL set, nothing is loaded here and the
            // page waits for InitWebViewFragmentAsync.
            WebViewInitialLoad();
            base.OnViewCreated(view, savedInstanceState);
            ApplyStyles();
        }

        private void WebViewInitialLoad()
        {
            // The hand-over URL wins over TargetUrl. If both are empty or blank, nothing loads.
            if (!string.IsNullOrEmpty(TransferSessionUrl))
            {
                // The check ignores case, and the named cookie is removed before a secure URL is
                // loaded.
                if ((TransferSessionUrl?.ToLower() ?? string.Empty).Contains("secure"))
                {
                    CookieHelper.CheckForBrariTraCookieAndRemove(new Uri(TransferSessionUrl));
                }

                // Rewritten here as well, because TransferSessionUrl may have come from the
                // constructor rather than from the hand-over.
                if (_featureService.IsFeatureActive("EnforceRemovalOfAppDomain"))
                {
                    TransferSessionUrl = TransferSessionUrl.Replace("app.", "www.");
                }

                WebView.LoadUrl(TransferSessionUrl, Headers);
            }
            else if (!string.IsNullOrWhiteSpace(TargetUrl))
            {
                WebView.LoadUrl(TargetUrl, Headers);
            }
        }

        /// <summary>
        /// RefreshGoogleAdView detaches the previous ad before it creates a new one, so the
        /// container holds one rendered ad at a time.
        /// </summary>
        protected override void OnCustomTemplateAdLoaded(object source, EventArgs args)
        {
            base.OnCustomTemplateAdLoaded(source, args);
            _adViewContainer.AddView(CustomNativeAdView);
        }

        /// <summary>
        /// Every field is looked up in ContainerView, so this must run after inflation and before
        /// anything touches these views.
        /// </summary>
        private void FindViews()
        {
            WebView = ContainerView.FindViewById<WebView>(Resource.Id.webview);
            _loadingView = ContainerView.FindViewById<NextLoadingSpinnerView>(Resource.Id.loadingIndicator);
            HeaderbarView = ContainerView.FindViewById<RelativeLayout>(Resource.Id.headerbar_view);
            WebViewContainer = ContainerView.FindViewById<RelativeLayout>(Resource.Id.webview_container);
            PageTitleTextView = ContainerView.FindViewById<TextView>(Resource.Id.tv_page_title);
            _leftImageButton = ContainerView.FindViewById<ImageButton>(Resource.Id.ib_left);
            CloseButton = ContainerView.FindViewById<TextView>(Resource.Id.btn_close);
            _adViewContainer = ContainerView.FindViewById<FrameLayout>(Resource.Id.ad_view_container);
            Separator = ContainerView.FindViewById<View>(Resource.Id.tv_separator);
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            if (_adViewContainer != null)
            {
                // Ads are shown in portrait and removed from the layout in any other orientation.
                _adViewContainer.Visibility = newConfig.Orientation == Android.Content.Res.Orientation.Portrait ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        /// <summary>
        /// Undoes the handlers that OnResume adds, so pausing and resuming does not stack them.
        /// </summary>
        public override void OnPause()
        {
            if (DeviceDetail.Current.Client.AppMode != AppMode.Tablet)
            {
                ContainerView.ViewTreeObserver.GlobalLayout -= TreeObserver_GlobalLayout;
            }
            // A forced sign-out starts the keychain sign-out without awaiting it, then pops the
            // back stack.
            if (_clientSession.ForceSignOut)
            {
                _keychainService?.HardSignOut().ConfigureAwait(false);
                // Popping the first entry inclusively empties the whole back stack.
                if (Activity?.SupportFragmentManager.BackStackEntryCount > 0)
                {
                    var entry = Activity?.SupportFragmentManager.GetBackStackEntryAt(0);
                    Activity?.SupportFragmentManager.PopBackStack(entry.Id, (int)Android.App.PopBackStackFlags.Inclusive);
                }
            }
            CloseButton.Click -= CloseButton_Click;
            ViewModel.RemovePropertyChangedEvents();
            ToolbarController?.ShowLoadingIndicator(false);
            _leftImageButton.Click -= LeftBtn_Click;
            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();
            if (DeviceDetail.Current.Client.AppMode != AppMode.Tablet)
            {
                // Removing before adding keeps a single layout handler even when OnResume runs
                // without a matching OnPause, as it does when NavigateBack calls it.
                ContainerView.ViewTreeObserver.GlobalLayout -= TreeObserver_GlobalLayout;
                ContainerView.ViewTreeObserver.GlobalLayout += TreeObserver_GlobalLayout;
            }
            ViewModel.AddPropertyChangedEvents();
            // WebViewClient must be set by now, which ConfigureWebView ensures during the first
            // OnCreateView.
            WebViewClient.ReaderCalled = false;
            CloseButton.Click += CloseButton_Click;
            _leftImageButton.Click += LeftBtn_Click;
            // The top buttons are rebuilt from the WebView's current back history.
            UpdateTopButtonsState(WebView.CanGoBack());
            ToolbarController?.ShowLoadingIndicator(_isLoading);
        }
        /// <summary>
        /// The WebView is destroyed with the fragment, not with its view, because the view is kept
        /// across OnCreateView calls.
        /// </summary>
        public override void OnDestroy()
        {
            WebView.RemoveAllViews();
            WebView.Destroy();
            base.OnDestroy();
        }

        private void LeftBtn_Click(object sender, EventArgs e)
        {
            NavigateBack();
        }
        /// <summary>
        /// History is cleared before CloseCallback runs. If the host is a StartBaseActivity and the
        /// client's workflow is not complete, the shopping bag's checkout button state is
        /// refreshed.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            WebView.ClearHistory();
            CloseCallback?.Invoke();
            if (Activity is StartBaseActivity activity && !WebViewClient.WorkFlowComplete)
            {
                activity?.ShoppingBagPhoneFragment?.UpdateCheckoutButtonState();
            }
        }

        private void ConfigureWebView()
        {
            // Phone mode adds Xamarin.Android.Mobile to the user agent, and every other mode adds
            // Xamarin.Android.Tablet.
            var deviceType = DeviceDetail.Current.Client.AppMode == AppMode.Phone ? "Mobile" : "Tablet";
            WebView.Settings.UserAgentString += $" DeviceType (Xamarin.Android.{deviceType})";
            WebView.Settings.JavaScriptEnabled = true;
            WebView.Settings.DomStorageEnabled = true;
            WebView.Settings.CacheMode = Android.Webkit.CacheModes.Default;

            // A client passed to the constructor is kept. Otherwise the default client is built
            // here, once Activity, WebView and ViewModel are available to it.
            if (WebViewClient == null)
            {
                var customClient = CreateDefaultWebViewClient();
                WebViewClient = customClient;
            }

            // TargetUrl is copied into the client if it is set before the view is created (and
            // again once the hand-over answers, in InitWebViewFragmentAsync).
            if (!string.IsNullOrEmpty(TargetUrl))
            {
                WebViewClient.TargetUrl = TargetUrl;
            }

            var customWebChromeClient = new CustomWebChromeClient();
            // The chrome client starts other activities through this launcher, and their results
            // come back to it as the callback.
            customWebChromeClient.Launcher = RegisterForActivityResult(new ActivityResultContracts.StartActivityForResult(), customWebChromeClient);
            WebView.SetWebChromeClient(customWebChromeClient);
            // Attaches this fragment's handlers to the client before the client is given to the
            // WebView.
            SetWebViewClient(WebViewClient);
            WebView.SetWebViewClient(WebViewClient);

            // CookieManager.Instance is process-wide, so cookie acceptance applies to every
            // WebView in the app.
            Android.Webkit.CookieManager.Instance.SetAcceptCookie(true);
            // The account portal bridge is optional. It is exposed under the configured interface
            // name only when the container holds one that is also a Java object.
            if (AlmeTix.Shared.Ioc.Default.GetService<IAccountPortalJavascriptInterface>() is Java.Lang.Object javascriptService)
            {
                WebView.AddJavascriptInterface(javascriptService, _valueProvider.WebInterfaceName);
            }

            // JavaScript interface calls arrive on a WebView background thread, so the handlers
            // that touch views move to the main thread first.
            var jsInterface = new AnalyticsWebInterface(Context);
            jsInterface.PasswordFailed += (o, e) =>
            {
                MainThread.BeginInvokeOnMainThread(new Action(() =>
                {
                    _loadingView.Visibility = ViewStates.Gone;
                }));
            };

            jsInterface.ContentLoaded += (o, e) =>
            {
                // Content-loaded notices reach the client on the calling thread, without moving to
                // the main thread.
                WebViewClient.OnContentLoaded();
            };
            // A continue-shopping message from the page closes the fragment the same way as the
            // close button.
            jsInterface.ContinueShoppingMessageReceived += (o, e) =>
            {
                MainThread.BeginInvokeOnMainThread(new Action(() =>
                {
                    CloseButton_Click(o, e);
                }));
            };
            WebView.AddJavascriptInterface(jsInterface, "AnalyticsWebInterface");
        }

        /// <summary>
        /// Runs on each PageLoaded. The previous ad is unhooked and detached before the ad unit for
        /// the current URL is looked up. A page with no ad unit, or with OnScreenAdvertising off,
        /// therefore ends with no ad.
        /// </summary>
        private void RefreshGoogleAdView()
        {
            if (CustomNativeAdView != null)
            {
                CustomNativeAdView.Rendered -= OnCustomTemplateAdLoaded;
                CustomNativeAdView.Clicked -= OnCustomTemplateAdClicked;
                (CustomNativeAdView.Parent as ViewGroup)?.RemoveView(CustomNativeAdView);
                CustomNativeAdView = null;
            }

            var adUnitId = ViewModel.GetAdUnitId(WebView.Url);
            if (string.IsNullOrEmpty(adUnitId) || !_featureService.IsFeatureActive("OnScreenAdvertising"))
            {
                return;
            }
            CustomNativeAdView = new GoogleAdNativeView(Context);
            CustomNativeAdView.Rendered += OnCustomTemplateAdLoaded;
            CustomNativeAdView.Clicked += OnCustomTemplateAdClicked;
            CustomNativeAdView.LoadAdvert(adUnitId);
        }

        private void SetLoading(bool isLoading = true)
        {
            // The flag is always stored, but the toolbar indicator changes only when the host is a
            // StartTabbedActivity showing its Home tab.
            _isLoading = isLoading;
            if (Activity is StartTabbedActivity activity && activity.GetActiveTab() == Enumerations.ValvaVexTab.Home)
            {
                ToolbarController?.ShowLoadingIndicator(isLoading);
            }
        }

        private void SetWebViewClient(BaseWebViewClient client)
        {
            // These handlers are added once per client, because ConfigureWebView runs only when
            // the view is first inflated.
            client.FragmentClosedRequested += (object obj, EventArgs arg) =>
            {
                CloseButton_Click(this, EventArgs.Empty);
            };

            _lastLoadedPage = null;
            // Shows the spinner, hides the close button, records the URL and refreshes the ad. The
            // spinner stays until Client_PageFinished hides it.
            client.PageLoaded += (object obj, EventArgs arg) =>
            {
                SetLoading();
                if (_loadingView.Visibility != ViewStates.Visible)
                {
                    _loadingView.Visibility = ViewStates.Visible;
                    CloseButton.Visibility = ViewStates.Gone;
                }
                _lastLoadedPage = WebView.Url;
                RefreshGoogleAdView();
            };
            client.PageFinished += Client_PageFinished;
            client.CanGoBackChanged += UpdateTopButtonsEvent;
        }

        private void Client_PageFinished(object sender, EventArgs args)
        {
            // The spinner and the toolbar indicator stay on only for a login page when
            // keep-me-logged-in is both enabled in the keychain and active as a feature. The
            // recorded URL is checked, falling back to WebView.Url when none was recorded.
            if (!_keychainService.KeepMeLoggedInEnabled
                || !_featureService.IsFeatureActive("KeepMeLoggedIn")
                || !ViewModel.IsLoginPage(_lastLoadedPage ?? WebView.Url))
            {
                _loadingView.Visibility = ViewStates.Gone;
                SetLoading(false);
            }
        }

        /// <summary>
        /// Built only when no client was passed in. The hard cast of Activity throws if the host is
        /// not an AppCompatActivity.
        /// </summary>
        private CustomWebViewClient CreateDefaultWebViewClient()
        {
            return new CustomWebViewClient(false, false)
            {
                ParentFragment = this,
                ParentAc = (AndroidX.AppCompat.App.AppCompatActivity)Activity,
                CloseParent = () =>
                {
                    // CallOnClick reaches CloseButton_Click only while the fragment is resumed,
                    // because that handler is attached in OnResume and removed in OnPause.
                    CloseButton.CallOnClick();
                },
                ParentWebView = WebView,
                ViewModel = ViewModel
            };
        }

        /// <summary>
        /// Checks run in this order. A full-screen post-login page closes. A back step with an
        /// incomplete workflow goes back, except that it closes when the previous entry is a login
        /// page just after a login. With no history or a complete workflow, it closes if
        /// CloseCallback is set. Otherwise a history-less OrderTracking page reloads the account,
        /// and any other case reapplies OnResume.
        /// </summary>
        public void NavigateBack()
        {
            if (WebView != null && WebViewClient != null)
            {
                if (ViewModel.IsPostLoginPage(WebView.Url) && IsFullScreen)
                {
                    WebView.ClearHistory();
                    CloseCallback?.Invoke();
                    return;
                }

                // HasHistoricNav
                if (HasHistoricNav())
                {
                    WebBackForwardList history = WebView.CopyBackForwardList();
                    // A CurrentIndex above zero guarantees there is an entry behind the current
                    // one to inspect.
                    if (history.CurrentIndex > 0)
                    {
                        if (ViewModel.IsLoginPage(history.GetItemAtIndex(history.CurrentIndex - 1).Url) && ViewModel.JustLoggedIn)
                        {
                            WebView.ClearHistory();
                            CloseCallback?.Invoke();
                            (Activity as StartBaseActivity)?.ShoppingBagPhoneFragment?.UpdateCheckoutButtonState();
                        }
                        else
                        {
                            WebView.GoBack();
                        }
                    }
                    else
                    {
                        WebView.GoBack();
                    }
                    return;
                }
                else if (WebViewClient.WorkFlowComplete || !WebView.CanGoBack())
                {
                    // With no CloseCallback, control falls through to the OrderTracking check
                    // below.
                    if (CloseCallback != null)
                    {
                        WebView.ClearHistory();
                        CloseCallback.Invoke();
                        (Activity as StartBaseActivity)?.ShoppingBagPhoneFragment?.UpdateCheckoutButtonState();
                        return;
                    }
                }
                // The match ignores case, and a null URL counts as no match.
                if (!WebView.CanGoBack() && (WebView.Url?.Contains("OrderTracking", StringComparison.InvariantCultureIgnoreCase) ?? false))
                {
                    ReloadAccountAction?.Invoke();
                }
                else
                {
                    OnResume();
                }
            }
        }

        /// <summary>
        /// Any exception while checking, including a NullReferenceException when WebViewClient is
        /// unset, counts as no history.
        /// </summary>
        public bool HasHistoricNav()
        {
            try
            {
                return WebView.CanGoBack() && !WebViewClient.WorkFlowComplete;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void UpdateTopButtonsEvent(object sender, BoolEventArgs canGoBackEventArgs)
        {
            UpdateTopButtonsState(canGoBackEventArgs.Value);
        }

        /// <summary>
        /// The close button becomes visible in every branch; what varies is the left button and the
        /// drawer indicator. No back history, or a login page, re-enables the drawer indicator. A
        /// registration page with history disables it. A MyAccount page hides the left button, and
        /// a post-login page with history shows the round chevron.
        /// </summary>
        private void UpdateTopButtonsState(bool canGoBack)
        {
            if (!canGoBack || ViewModel.IsLoginPage(WebView.Url))
            {
                CloseButton.Visibility = ViewStates.Visible;
                if (DrawerMenuController is MenuDrawerUIController rootTabbedController)
                {
                    rootTabbedController.DrawerIndicatorEnabled = true;
                }
            }
            else
            {
                if (canGoBack && !ViewModel.IsPostLoginPage(WebView.Url))
                {
                    if (WebView.Url.Contains("MyAccount"))
                    {
                        _leftImageButton.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        if (ViewModel.IsRegistrationPage(WebView.Url) && DrawerMenuController is MenuDrawerUIController rootTabbedController)
                        {
                            rootTabbedController.DrawerIndicatorEnabled = false;
                        }
                        else
                        {
                            _leftImageButton.SetImageResource(Resource.Drawable.chevron_round_back);
                        }
                    }
                    // Right-to-left languages mirror the back arrow by rotating it 180 degrees
                    // about its vertical axis.
                    if (_clientSession.Country.SelectedLanguage.IsRightToLeft)
                    {
                        _leftImageButton.RotationY = 180;
                    }
                    CloseButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    _leftImageButton.SetImageResource(Resource.Drawable.chevron_round);
                    CloseButton.Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Example: a baseline bottom of 2000 and a current bottom of 1200 give a heightDif of 800,
        /// so the container gets 800 px of bottom padding. When the bottom returns to 2000 or more,
        /// the padding is cleared once.
        /// </summary>
        private void TreeObserver_GlobalLayout(object sender, EventArgs e)
        {
            var windowVisibleDisplayFrame = new Rect();
            ContainerView.GetWindowVisibleDisplayFrame(windowVisibleDisplayFrame);

            int heightDif = OriginalFrameDimensionsBottom - windowVisibleDisplayFrame.Bottom;
            if (OriginalFrameDimensionsBottom > windowVisibleDisplayFrame.Bottom)
            {
                KeyboardShown = true;
                WebViewContainer.SetPadding(0, 0, 0, heightDif);
            }
            else
            {
                if (KeyboardShown)
                {
                    KeyboardShown = false;
                    WebViewContainer.SetPadding(0, 0, 0, 0);
                }
            }
        }

        public void SetPageTitleText(string text)
        {
            // If TitleText matches the translated Checkout title, ignoring case, Title stays
            // TitleText whatever the page reports; otherwise Title is the given text, or empty for
            // null.
            Title = string.Equals(_translationProvider.Translate(CheckoutTitle), TitleText, StringComparison.InvariantCultureIgnoreCase) ? TitleText : text ?? string.Empty;

            Activity?.RunOnUiThread(new Action(() =>
            {
                // The views change only for non-empty text while the container is on screen, so
                // Title can change while the visible label does not.
                if (PageTitleTextView != null && !string.IsNullOrEmpty(text) && ContainerView.IsShown)
                {
                    ToolbarController?.SetToolbarTitle(Title);
                    PageTitleTextView.Text = Title;
                    PageTitleTextView.Focusable = true;
                    PageTitleTextView.Clickable = false;
                }
            }));
        }

        /// <summary>
        /// Called from OnViewCreated after the base handler. Overrides can restyle the header
        /// background and the title and close labels.
        /// </summary>
        protected virtual void ApplyStyles()
        {
            var style = _styleProvider.GetStyle<AppHeaderViewStyle>("AppHeaderView");
            HeaderbarView.SetBackgroundColor(style.HeaderBackgroundColour.ToAndroid());
            _labelStyleApplicator.ApplyStyle(PageTitleTextView, "WebViewTitleLabel");
            _labelStyleApplicator.ApplyStyle(CloseButton, "WebViewCloseLabel");
        }
    }
}
