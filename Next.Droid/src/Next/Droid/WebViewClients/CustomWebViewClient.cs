/*
 * Hosts the site's login, account, checkout and help pages in an Android WebView and keeps native
 * session state, page titles, analytics and navigation in step with what the page does. On the
 * first content-loaded event on a login page, it reads stored credentials and either fills in and
 * submits the form right away or shows a biometric prompt first. The submitted login POST is then
 * intercepted and sent again through OkHttp with the stored credentials and verification token.
 * ShouldOverrideUrlLoading routes links to the browser, dialer, mail client, a PDF download or app
 * messages, and sets flags such as ClearHistory, ClosePrt and LoginCalled that OnPageFinished acts
 * on once the page has loaded. The host must set ParentAc, ParentWebView, ViewModel,
 * ParentFragment and CloseParent before pages load, because several callbacks use them directly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.Telephony;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using AndroidX.Activity;
using AndroidX.AppCompat.App;
using AndroidX.Biometric;
using AndroidX.Fragment.App;
using AndroidX.Core.Content;
using AlmeTix.Android;
using AlmeTix.Android.WebViewClients;
using Next.Droid.Activities.Start;
using Next.Droid.Fragments.Web;
using Next.Droid.Platform.Models;
using Next.Droid.Platform.Infrastructure;
using Next.Droid.Helpers;
using TelmeZo.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Square.OkHttp3;
using AlmeTix.Shared;
using AlmeTix.Shared.Services.Order;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using static Android.Webkit.WebSettings;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Services;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Models;
using Java.IO;
using System.IO;
using AlmeTix.Shared.Messages;
using TelmeZo;
using TinyMessenger;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services.NavigationUrlParser;
using TelmeZo.Enumerations;
using Firebase.Analytics;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Extensions;
using Exception = System.Exception;

namespace Next.Droid.WebViewClients
{
    /// <summary>
    /// WebView client with per-instance login and navigation state. It reads and writes TargetUrl,
    /// WorkFlowComplete and ReaderCalled and subscribes to ContentLoaded, none of which are
    /// declared in this class, so that state is shared with the base class.
    /// </summary>
    public class CustomWebViewClient : BaseWebViewClient
    {
        /// <summary>
        /// Every service is resolved from the Ioc container while the client is constructed.
        /// GetRequiredService throws when a registration is missing, so a missing service makes the
        /// constructor fail.
        /// </summary>
        private readonly IAnalyticsUrlAppender _analyticsUrlAppender = Ioc.Default.GetRequiredService<IAnalyticsUrlAppender>();
        private readonly IOrderService _orderService = Ioc.Default.GetRequiredService<IOrderService>();
        private readonly ITrackingService _trackingService = Ioc.Default.GetRequiredService<ITrackingService>();
        private readonly IExponeaTrackingService _exponeaTrackingService = Ioc.Default.GetRequiredService<IExponeaTrackingService>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IKeychainService _keychainService = Ioc.Default.GetRequiredService<IKeychainService>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IBiometricService _biometricService = Ioc.Default.GetRequiredService<IBiometricService>();
        private readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly ShoppingBagViewModel _shoppingBagViewModel = Ioc.Default.GetRequiredService<ShoppingBagViewModel>();
        private readonly IMonetateService _monetateService = Ioc.Default.GetRequiredService<IMonetateService>();
        private readonly IWebActionService _webActionService = Ioc.Default.GetRequiredService<IWebActionService>();
        private readonly IKeyValueStorageService _keyValueStorageService = Ioc.Default.GetRequiredService<IKeyValueStorageService>();

        /// <summary>
        /// Makes sure the rate-app message is published at most once for each client instance.
        /// </summary>
        bool _hasPromptedForReview;
        /// <summary>
        /// Holds the result of the script that reads the hidden anti-forgery field on the login
        /// page; ShouldInterceptRequest posts it back with the stored credentials.
        /// </summary>
        string _verificationToken;
        /// <summary>
        /// SubmitForm sets this flag and ShouldInterceptRequest consumes and clears it, so only the
        /// login POST that follows an automatic submit is sent again natively.
        /// </summary>
        bool _fromBiometricLogin;
        /// <summary>
        /// Set when a URL containing "forgetme" starts or is navigated to; after logout,
        /// OnPageFinished then goes back instead of calling HardSignOut, and clears the flag.
        /// </summary>
        bool _forgetMeCalled;
        /// <summary>
        /// Set when the post-logout page starts or after a tab-bar logout. This class only ever
        /// sets it to true, and while it is true, page starts and finishes run the logout cleanup
        /// and the content-loaded handler skips automatic login.
        /// </summary>
        bool _justLoggedOut;
        /// <summary>
        /// The last order number passed to order-complete tracking. Reloading a page whose fragment
        /// carries the same "or" value does not track the order again.
        /// </summary>
        string _lastOrderReference;
        /// <summary>
        /// When true, OnPageFinished injects a script into every finished page that hides country
        /// forms, navigation headers and several footer links.
        /// </summary>
        private readonly bool _isHelpUrl;

        /// <summary>
        /// Record how the current login was started so TrackLogin can report the method. TrackLogin
        /// resets both flags after each login outcome.
        /// </summary>
        bool _biometricsLoginAttempted;
        bool _autoLoginAttempted;

        /// <summary>
        /// Becomes true after the first DOMContentLoaded notification; until then, OnPageStarted
        /// keeps injecting the listener that raises it.
        /// </summary>
        bool _contentLoaded = false;
        bool _loginLoaded = false;

        /// <summary>
        /// When true, ShouldOverrideUrlLoading never offers ExternalWeb as a possible navigation
        /// type.
        /// </summary>
        private readonly bool _fromLegacySizingGuide;

        /// <summary>
        /// Subscribes the content-loaded handler once. The handler removes itself, so the
        /// automatic-login check runs only on the first content-loaded event this client receives.
        /// </summary>
        public CustomWebViewClient(bool isHelpUrl, bool fromLegacySizingGuide)
        {
            _isHelpUrl = isHelpUrl;
            _fromLegacySizingGuide = fromLegacySizingGuide;
            ContentLoaded += CustomWebViewClient_ContentLoaded;
        }

        /// <summary>
        /// Decides whether to log in automatically, show the biometric prompt now, or defer it. It
        /// only acts when the WebView shows a login page that is not the result of a login just
        /// submitted.
        /// </summary>
        private void CustomWebViewClient_ContentLoaded(object sender, EventArgs e)
        {
            // Unsubscribing first means a later content-loaded event cannot start a second
            // automatic login.
            ContentLoaded -= CustomWebViewClient_ContentLoaded;
            _contentLoaded = true;
            _loginLoaded = false;

            // A biometric dialog is held back only when this is a My Account fragment inside
            // StartTabbedActivity and My Account is not the active tab. For example, with the Shop
            // tab showing, isReadyForDialog is false and the prompt is deferred; every other host
            // counts as ready.
            var isReadyForDialog = true;
            if (ParentFragment is MyAccountWebFragment)
            {

                if (ParentAc is StartTabbedActivity)
                {
                    isReadyForDialog = (ParentAc as StartTabbedActivity)?.GetActiveTab() == ValvaVexTab.MyAccount;
                }
            }

            // WebView members such as Url and EvaluateJavascript belong to the UI thread, and the
            // event may be raised off it, so the rest of the work is posted there.
            ParentAc.RunOnUiThread(() =>
            {
                // The JustLoggedIn check stops the client from submitting again on a login page
                // that appears right after its own submit.
                if (ViewModel != null && ViewModel.IsLoginPage(ParentWebView.Url) && !ViewModel.JustLoggedIn)
                {
                    // The token is read before any automatic submit because ShouldInterceptRequest
                    // posts it together with the credentials.
                    SetVerificationToken(ParentWebView);

                    // The keychain returns a username and password pair or null. Null becomes two
                    // empty strings, so the check below treats it as having no saved credentials.
                    var keychainData = _keychainService.GetUsernamePasswordFromKeychain();
                    if (keychainData == null)
                    {
                        ViewModel.keychainUsername = string.Empty;
                        ViewModel.keychainPassword = string.Empty;
                    }
                    else
                    {
                        ViewModel.keychainUsername = keychainData.Item1;
                        ViewModel.keychainPassword = keychainData.Item2;
                    }

                    // Both values must be present and the user must not have just logged out;
                    // otherwise nothing happens and the form stays for manual entry.
                    if (!string.IsNullOrEmpty(ViewModel.keychainUsername) && !string.IsNullOrEmpty(ViewModel.keychainPassword) && !_justLoggedOut)
                    {
                        // With keep-me-logged-in enabled in the keychain and the feature flag on,
                        // the form is submitted without a biometric prompt; otherwise biometrics
                        // decide.
                        if (_keychainService.KeepMeLoggedInEnabled && _featureService.IsFeatureActive("KeepMeLoggedIn"))
                        {
                            _autoLoginAttempted = true;
                            AutoLogin();
                        }
                        else if (!isReadyForDialog)
                        {
                            // Left for the host to resume: it can check IsBiometricLoginDeferred
                            // and call AttemptBiometricLogin once the My Account tab is shown.
                            IsBiometricLoginDeferred = true;
                        }
                        else
                        {
                            AttemptBiometricLogin();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Shows the biometric prompt and, on success, submits the stored credentials through
        /// AutoLogin. It does nothing unless the biometric status is Success and a username is
        /// stored.
        /// </summary>
        public void AttemptBiometricLogin()
        {
            if (_biometricService.GetBiometricStatus() == BiometricStatus.Success)
            {
                if (!string.IsNullOrEmpty(ViewModel?.keychainUsername))
                {
                    ParentAc.RunOnUiThread(() =>
                    {
                        // Touches on the page are blocked while the prompt is open. Both callbacks
                        // remove the handler, and OnPageFinished removes it again at the end of
                        // each page load.
                        ParentWebView.Touch += BlockTouch;

                        // On success the attempt is marked as biometric for tracking, the form is
                        // filled and submitted, and the deferral is cleared. On failure only the
                        // touch block is lifted and a failed login event is sent.
                        BiometricPrompt biometricPrompt = new(ParentFragment, new WebViewBiometricCallback(() =>
                        {
                            _biometricsLoginAttempted = true;
                            AutoLogin();
                            IsBiometricLoginDeferred = false;
                            ParentWebView.Touch -= BlockTouch;
                        }, () =>
                        {
                            ParentWebView.Touch -= BlockTouch;
                            TrackFailedBiometricsLogin();
                        }));

                        // All prompt texts go through the translation provider. The negative
                        // button lets the user type the password instead.
                        var info = new BiometricPrompt.PromptInfo.Builder()
                            .SetTitle(_translationProvider.Translate("Biometric Sign In"))
                            .SetSubtitle(_translationProvider.Translate("Please sign in to get access"))
                            .SetDescription(_translationProvider.Translate("Use biometric sign in for faster and easier access to your account"))
                            .SetNegativeButtonText(_translationProvider.Translate("Use app password"))
                            .Build();

                        biometricPrompt.Authenticate(info);
                    });
                }
            }
        }

        public delegate void UpdateCallback();

        /// <summary>
        /// Invoked after OnPageFinished clears history and when an account URL is routed, so the
        /// host can refresh its UI.
        /// </summary>
        public UpdateCallback UpdateCB { get; set; }

        public delegate void UpdateParent(bool state);

        public UpdateParent UpdateBtnState { get; set; }

        /// <summary>
        /// Set on each page start while _justLoggedOut is true; this class never clears it.
        /// </summary>
        public bool LogoutCalled { get; set; }

        public delegate void ShouldClose();

        /// <summary>
        /// Called without a null check in ShouldOverrideUrlLoading and LogoutAndCloseAsync, so the
        /// host must assign it before links are followed.
        /// </summary>
        public ShouldClose CloseParent { get; set; }

        /// <summary>
        /// Set when a URL ends in "login" and cleared on "logout". OnPageFinished uses it to decide
        /// whether a myaccount or login URL marks the user as logged in.
        /// </summary>
        public bool LoginCalled { get; set; }

        /// <summary>
        /// Limits checkout-complete tracking and the bag refresh to one run. It also makes the next
        /// "account" navigation close the web view, after which it is cleared.
        /// </summary>
        public bool CheckoutCompleted { get; set; }

        /// <summary>
        /// Requested during navigation to login or account pages and carried out in OnPageFinished,
        /// so the history is cleared only after the new page has loaded.
        /// </summary>
        bool ClearHistory { get; set; }

        /// <summary>
        /// Once a completed workflow has set this, account navigations stop requesting history
        /// clearing; nothing in this class clears it.
        /// </summary>
        bool PassThroughMyAccount { get; set; }

        /// <summary>
        /// Set by shoppingbag, homepage and "nxt:" account links. OnPageFinished then clears
        /// history and calls CloseParent, and it also suppresses the review prompt.
        /// </summary>
        bool ClosePrt { get; set; }

        /// <summary>
        /// True while a biometric prompt is waiting for the My Account tab to become active; only
        /// this class can change it.
        /// </summary>
        public bool IsBiometricLoginDeferred { get; private set; }

        public static string BaseUrl { get; set; }

        public AppCompatActivity ParentAc { get; set; }

        public AndroidX.Fragment.App.Fragment ParentFragment { get; set; }

        public Android.Webkit.WebView ParentWebView { get; set; }

        /// <summary>
        /// The setter rejects null by contract, but callbacks here still guard with ?. because they
        /// can run before the host assigns it.
        /// </summary>
        public WebViewViewModel ViewModel { get; [param: DisallowNull] set; }

        /// <summary>
        /// Runs after each page load in a fixed order: login outcome, screen tracking, pending
        /// target URL, logout cleanup, cookie refresh, order tracking, deferred closing or history
        /// clearing, login-state heuristics, cookie persistence and help-page script. The method is
        /// async void, so the steps after each await run only when that await completes.
        /// </summary>
        public override async void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);

            // Opening the registration page discards the saved credentials, so a new account is
            // not filled in with an old user's details.
            if (ViewModel?.IsRegistrationPage(ParentWebView.Url) == true)
            {
                ViewModel.keychainUsername = null;
                ViewModel.keychainPassword = null;
                _keychainService.ClearKeychain(false);
            }

            // After a submit, reaching the post-login page counts as success. Any other non-login
            // page means the login failed, so the saved password is removed and not tried again.
            if (ViewModel?.IsLoginPage(url) ?? false)
            {
                _loginLoaded = true;
            }
            else if (ViewModel?.JustLoggedIn ?? false)
            {
                if (ViewModel.IsPostLoginPage(url))
                {
                    TrackLogin(true);
                }
                else
                {
                    ViewModel.keychainPassword = null;
                    _keychainService.ClearKeychain(false);
                    TrackLogin(false);
                }

                _loginLoaded = false;
            }

            // Screen names are tracked only while the My Account tab is active, on checkout URLs,
            // or when hosted by StartPhoneActivity.
            if ((ParentAc as StartTabbedActivity)?.GetActiveTab() == ValvaVexTab.MyAccount ||
                url.Contains("checkout/", StringComparison.OrdinalIgnoreCase) ||
                ParentAc is StartPhoneActivity)
            {
                ViewModel?.TrackScreenName(view?.Title, url);
            }

            // The parsed URI is used further down to read the fragment for order tracking.
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);

            // A pending target URL is loaded if the WebView is not already on it, checked for a
            // temporary-hold message, and then cleared.
            if (!string.IsNullOrEmpty(TargetUrl))
            {
                if (!view.Url.Equals(TargetUrl, StringComparison.OrdinalIgnoreCase))
                {
                    view.LoadUrl(TargetUrl);
                }

                CheckForTemporaryHoldAccount();

                TargetUrl = null;
            }

            // The lower-cased URL is checked for login, error and register pages, each of which
            // triggers the base page-finished notification even when a target URL is pending.
            var handledUrl = url.Trim().ToLower();
            if (string.IsNullOrEmpty(TargetUrl)
                || handledUrl.Contains("/secure/account/login")
                || handledUrl.Contains("/error")
                || handledUrl.Contains("/secure/account/register"))
            {
                OnPageFinished();
            }

            // After logout, history and cache are cleared. A forget-me flow goes back once and
            // clears its flag; otherwise HardSignOut(false) runs, while the logout link calls
            // HardSignOut with no argument.
            if (_justLoggedOut)
            {
                OnPageLoaded();
                view.ClearHistory();
                view.ClearCache(true);
                if (_forgetMeCalled)
                {
                    _forgetMeCalled = false;

                    ParentAc?.OnBackPressed();
                }
                else
                {
                    await _keychainService.HardSignOut(false);
                }
            }

            // The first finished non-login page after a login refreshes the app cookies and then
            // clears JustLoggedIn, so this runs once per login.
            if (ViewModel?.JustLoggedIn == true && ViewModel?.IsLoginPage(url) == false)
            {
                await _clientSession.UpdateApplicationCookies(true);

                ViewModel.JustLoggedIn = false;
            }

            // TargetUrl is checked again because it can be set while the awaits above are pending.
            if (!string.IsNullOrEmpty(TargetUrl))
            {
                view.LoadUrl(TargetUrl);
                CheckForTemporaryHoldAccount();
                TargetUrl = null;
            }

            //Monetate - Track Order Complete When on Order Complete Page - tracking only needs to happen once
            if (url.Contains('#'))
            {
                // A fragment such as "or=A12&x=1" becomes {or: "A12", x: "1"}; the split with a
                // limit of 2 keeps later '=' signs in the value, so "or=A=B" gives "A=B". A null
                // fragment or a repeated key throws here, the empty catch swallows it, and
                // tracking is skipped for that page.
                string hash = null;

                try
                {
                    hash = uri?.Fragment;

                    var hashTags = hash.Split("&".ToCharArray()).Where(i => i.Contains('=')).ToDictionary(s => s.Split("=".ToCharArray()).First(), s => s.Split("=".ToCharArray(), 2).Last());
                    if (hashTags.ContainsKey("or"))
                    {
                        var orderNumber = hashTags["or"];
                        // Tracks only a new order number, using the session bag and the configured
                        // currency code.
                        if (string.IsNullOrEmpty(_lastOrderReference) || _lastOrderReference != orderNumber)
                        {
                            //Noe have order number, track order complete
                            var sessionBag = _shoppingBagViewModel.SessionBag;
                            _lastOrderReference = orderNumber;
                            await _monetateService.TrackOrderComplete(sessionBag, _lastOrderReference, _clientSession.ContentConfig.Currency.Code);
                        }
                    }
                }
                catch (Exception) { }
            }

            // A close requested during navigation happens here, after the page has loaded, and
            // only if the host has assigned CloseParent.
            if (ClosePrt)
            {
                if (CloseParent != null)
                {
                    view.ClearHistory();
                    CloseParent();
                }
            }

            // Consumes the deferred request: clears the flag and the history, reports the new back
            // state, and lets the host refresh.
            if (ClearHistory)
            {
                ClearHistory = false;
                view.ClearHistory();

                OnCanGoBackChanged(view.CanGoBack());

                UpdateCB?.Invoke();
            }

            // Once any finished URL contains "complete", WorkFlowComplete stays true until the
            // login-state branch below or a myaccount navigation resets it.
            WorkFlowComplete = WorkFlowComplete || url.Contains("complete", StringComparison.OrdinalIgnoreCase);

            // Register URLs only send the registration-started event. Otherwise the user counts as
            // logged in when a myaccount URL follows a login link, when a login URL loads without
            // one, or when an account URL follows a completed workflow.
            if (url.Contains("register", StringComparison.OrdinalIgnoreCase))
            {
                _analyticsService.TagCustomerRegistrationStartedBranchEvent();
            }
            else if ((url.ToLower().Contains("myaccount") && LoginCalled) ||
                     (url.ToLower().Contains("login") && !LoginCalled) ||
                     (url.ToLower().Contains("account") && WorkFlowComplete))
            {
                WorkFlowComplete = false;

                // Static flag, so it applies across every client instance.
                ClientSession.BranchLoggedInState = true;

                // When the HardSignOut feature is active, the session is not marked as logged in
                // from URL matching alone.
                if (!_featureService.IsFeatureActive("HardSignOut"))
                {
                    _clientSession.IsLoggedIn = true;
                    _clientSession.CookieUrl = url;
                }
            }

            // The review prompt fires once, after a completed workflow, and not when the view is
            // about to close.
            if (WorkFlowComplete && !ClosePrt && !_hasPromptedForReview)
            {
                _hasPromptedForReview = true;
                _messageHub.PublishAsync(new RateAppMessage { IsInitiatedByUser = false });
            }

            // Expired cookies are removed and the cache is cleared on every finished page. Cookies
            // are then written to storage with Flush on API 21 and later, or with the deprecated
            // CookieSyncManager before that, which is why the obsolete warning is suppressed
            // around this block.
            CookieManager.Instance.RemoveExpiredCookie();
            view.ClearCache(true);

#pragma warning disable CS0618 // Type or member is obsolete
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                CookieManager.Instance.Flush();

            }
            else
            {
                CookieSyncManager.Instance.Sync();
            }

#pragma warning restore CS0618 // Type or member is obsolete

            // Reports the back state on every finished page so the host's back control matches the
            // WebView history.
            OnCanGoBackChanged(view.CanGoBack());

            if (_isHelpUrl)
            {
                // The script hides every form whose name contains "countr", plus the navigation
                // headers, their spacer, the MyAccount and Quickshop footer links and the first
                // secondary-links block, skipping any element that is missing.
                view.EvaluateJavascript(@"
                let forms = document.getElementsByTagName('form');

                for (let i = 0; i < forms.length; i++) {
                    if (forms[i].name.includes('countr')) {
                        forms[i].style.display = 'none';
                    }
                }

                let navHeaders = document.getElementById('nav-headers');
                if (navHeaders != null) {
                    navHeaders.style.display = 'none';
                }
                let navHeadersSpacer = document.getElementById('nav-headers-spacer');
                if (navHeadersSpacer != null) {
                    navHeadersSpacer.style.display = 'none';
                }
                let myAccount = document.getElementById('footer-MyAccount-link');
                if (myAccount != null) {
                    myAccount.style.display = 'none';
                }
                let quickshop = document.getElementById('footer-Quickshop-link');
                if (quickshop != null) {
                    quickshop.style.display = 'none';
                }
                let footerLinks = document.getElementsByClassName('footer-secondary-links');
                if (footerLinks.length > 0) {
                    footerLinks[0].style.display = 'none';
                }", null);
            }

            // Lifts the touch block added by AttemptBiometricLogin or by TrackLogin earlier in
            // this same call.
            ParentWebView.Touch -= BlockTouch;
        }

        /// <summary>
        /// Sends a Firebase login event. The method is chosen in this order: "Auto" if automatic
        /// login was attempted, then the biometry type, then "Email / Password". For example, a
        /// biometric attempt that lands on the post-login page sends Success with the biometry
        /// type.
        /// </summary>
        void TrackLogin(bool success)
        {
            // Blocks touches until OnPageFinished, which calls this method, removes the handler at
            // its end.
            ParentWebView.Touch += BlockTouch;

            Dictionary<object, object> trackingParams = new Dictionary<object, object>
            {
                { "login_attempt", success ? "Success" : "Failed" },
            };

            if (_autoLoginAttempted)
            {
                trackingParams.Add("method", "Auto");
            }
            else if (_biometricsLoginAttempted)
            {
                trackingParams.Add("method", _biometricService.GetBiometryType());
            }
            else
            {
                trackingParams.Add("method", "Email / Password");
            }

            _biometricsLoginAttempted = false;
            _autoLoginAttempted = false;

            _analyticsService.SendEventToFirebase(FirebaseAnalytics.Event.Login, trackingParams);
        }

        /// <summary>
        /// Sends a failed login event for a cancelled or rejected biometric prompt, using the
        /// device's biometry type as the method.
        /// </summary>
        void TrackFailedBiometricsLogin()
        {
            Dictionary<object, object> trackingParams = new Dictionary<object, object>
            {
                {"login_attempt", "Failed"},
                {"method", _biometricService.GetBiometryType()}
            };

            _analyticsService.SendEventToFirebase(FirebaseAnalytics.Event.Login, trackingParams);
        }

        /// <summary>
        /// Runs as navigation starts. It injects the content-loaded listener until _contentLoaded
        /// is set, refreshes BaseUrl, sets the fragment title from the URL, runs logout navigation
        /// and records login, logout and forget-me state.
        /// </summary>
        public override void OnPageStarted(Android.Webkit.WebView view, string url, Bitmap favicon)
        {
            base.OnPageLoaded();

            if (!_contentLoaded)
            {
                // The script registers a DOMContentLoaded listener that calls
                // AnalyticsWebInterface.updateContentLoaded; the callback ignores the script
                // result.
                view.EvaluateJavascript(
                    "window.addEventListener('DOMContentLoaded',function(e){ AnalyticsWebInterface.updateContentLoaded(); })()",
                    new ValueCallback(res =>
                    {
                    }));
            }

            base.OnPageStarted(view, url, favicon);

            if (!_contentLoaded)
            {
                view.EvaluateJavascript(
                    "window.addEventListener('DOMContentLoaded',function(e){ AnalyticsWebInterface.updateContentLoaded(); })()",
                    new ValueCallback(res =>
                    {
                    }));
            }

            // Lower-casing the URL makes the substring checks below case-insensitive, and a null
            // URL becomes empty so they cannot throw.
            url = url?.ToLower() ?? string.Empty;

            if (url.Contains("secure"))
            {
                BaseUrl = url.Substring(0, url.IndexOf("secure", StringComparison.Ordinal));
            }

            // Login pages clear history, so going back cannot return to pages from before sign-in.
            if (url.Contains("/login"))
            {
                view.ClearHistory();

                SetFragmentTitle("Sign In");
            }

            if (url.Contains("/myaccount"))
            {
                SetFragmentTitle("My Account");
            }

            if (url.Contains("checkout/delivery"))
            {
                SetFragmentTitle("Checkout");
            }

            if (url.Contains("/ordertracking"))
            {
                SetFragmentTitle("Order Tracking");

                // The order tracking fragment starts a fresh history on its own page.
                if (ParentFragment is OrderTrackingWebFragment)
                {
                    view.ClearHistory();
                }
            }

            if (url.Contains("/secure/account/login"))
            {
                (ParentFragment as BaseWebFragment)?.SetPageTitleText("Sign In");
            }

            // Runs on the page start after logout was detected: marks LogoutCalled, clears history
            // and cache, then switches to the Shop tab when the tab bar is on, or goes back
            // otherwise.
            if (_justLoggedOut)
            {
                LogoutCalled = true;
                view.ClearHistory();
                view.ClearCache(true);

                if (_featureService.IsFeatureActive("AndroidTabBar"))
                {
                    (ParentAc as StartTabbedActivity)?.SwitchTab(ValvaVexTab.Shop);
                }
                else
                {
                    ParentAc?.OnBackPressed();
                }
            }

            // Reaching the post-login page marks the session as logged in as soon as navigation
            // starts, before OnPageFinished tracks the login.
            if (ViewModel?.IsPostLoginPage(url) == true)
            {
                _clientSession.IsLoggedIn = true;
                ClientSession.BranchLoggedInState = true;
            }

            if (url.Contains("forgetme", StringComparison.OrdinalIgnoreCase))
            {
                _forgetMeCalled = true;
            }

            // This check comes after the _justLoggedOut block, so the logout navigation above runs
            // from the next page start, while OnPageFinished for this same page already sees the
            // flag.
            if (ViewModel?.IsPostLogOutPage(url) == true)
            {
                _justLoggedOut = true;
                ViewModel.RemoveLingeriePassDetailsFromLocalStorage();
            }
        }

        /// <summary>
        /// Returning true cancels the WebView's own load and false lets it continue. The checks run
        /// in order, and the first one that returns decides; later checks then do not run.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            // Browser is always a possible type. ExternalWeb is added only when the current page
            // URL does not contain the checked string and the client was not created for the
            // legacy sizing guide.
            var possibleNavigationUrlTypes = new List<NavigationUrlType>() { NavigationUrlType.Browser };

            if (!view.Url.Contains("zendesk", StringComparison.OrdinalIgnoreCase) && !_fromLegacySizingGuide)
            {
                possibleNavigationUrlTypes.Add(NavigationUrlType.ExternalWeb);
            }

            // The web action service classifies the URL, choosing only among the types offered
            // here.
            var navigationUrlType = _webActionService.HandleUrl(url, possibleNavigationUrlTypes);

            // The boolean result is ignored; uri stays null for a URL that is not absolute and is
            // passed on in that state to the cookie helpers.
            System.Uri.TryCreate(url, UriKind.Absolute, out var uri);

            // Browser links close the host and cancel the load.
            if (navigationUrlType == NavigationUrlType.Browser)
            {
                CloseParent();
                return true;
            }

            if(navigationUrlType == NavigationUrlType.ExternalWeb)
            {
                // An ExternalWeb result cancels the load only if that type was offered; otherwise
                // the URL falls through to the checks below.
                if(possibleNavigationUrlTypes.Any(x => x.Equals(NavigationUrlType.ExternalWeb)))
                {
                    return true;
                }
            }

            if (url.Contains("forgetme", StringComparison.OrdinalIgnoreCase))
            {
                _forgetMeCalled = true;
            }

            // Runs for every link that was not handed to the browser or external web, before any
            // further routing.
            CookieHelper.CheckForBrariTraCookieAndRemove(uri);

            // Only a URL ending in "checkout/delivery" that the appender accepts is reloaded with
            // analytics information added to its query string.
            if (_analyticsUrlAppender.ShouldAppendAnalyticsInformationToQueryString(url) && url.EndsWith("checkout/delivery"))
            {
                var newUrl = _analyticsUrlAppender.AppendAnalyticsInformationToQueryString(url);

                view.StopLoading();
                view.LoadUrl(newUrl);
                return true;
            }

            // Lower-cased and trimmed copy used for matching; the original url is still used for
            // loading, the view model checks and intents.
            string urlString = url.Trim().ToLower();

            // On the page where credentials are captured, the username and password fields are
            // read into the keychain. The session counts as logged in once the refreshed cookies
            // carry a first name; that continuation runs after this method has already returned.
            if (ViewModel?.IsShouldCaptureUserPassPage(url) == true)
            {
                OnPageLoaded();

                StoreUsername(view);
                StorePassword(view);

                _clientSession.UpdateApplicationCookies(false).ContinueWith(task =>
                {
                    if (!string.IsNullOrEmpty(_clientSession.AppCookies?.FirstName))
                    {
                        _clientSession.IsLoggedIn = true;
                        ClientSession.BranchLoggedInState = true;
                    }
                });

                _clientSession.CookieUrl = url;
            }

            // Tracks "Checkout Completed" and refreshes the session bag only the first time; the
            // flag then also changes what the next account navigation does.
            if (urlString.Contains("checkout/complete"))
            {
                if (!CheckoutCompleted)
                {
                    _analyticsService.TrackScreenName("Checkout Completed", "Checkout Completed");
                    TaskRunner.RunSafe(_shoppingBagViewModel.RefreshSessionBag(false)).ConfigureAwait(false);
                }

                CheckoutCompleted = true;
            }

            //Create BaseUrl
            if (urlString.Contains("secure"))
            {
                BaseUrl = urlString.Substring(0, urlString.IndexOf("secure", StringComparison.Ordinal));
            }

            //Remove #_ga="number".. from url
            if (urlString.Contains("#_ga=") && urlString.Replace("/", "") != BaseUrl?.Replace("/", ""))
            {
                // Both strip steps are skipped when the URL is the base URL itself; the '#' part
                // is cut before the '?' check runs.
                urlString = urlString.Substring(0, urlString.IndexOf("#", StringComparison.Ordinal));
            }

            if (urlString.Contains("?_ga=") && urlString.Replace("/", "") != BaseUrl?.Replace("/", ""))
            {
                urlString = urlString.Substring(0, urlString.IndexOf("?", StringComparison.Ordinal));
            }

            if (urlString.Replace("/", "") == BaseUrl?.Replace("/", ""))
            {
                _messageHub.PublishAsync(new HomeMessage());

                CloseParent();

                return false;
            }

            // Opens the native store locator and closes the host, then keeps checking the URL
            // below.
            if (urlString.Contains("storelocator"))
            {
                _messageHub.PublishAsync(new StoreLocatorMessage());
                CloseParent();
            }

            // ReaderCalled alternates between calls: the first matching URL is opened by an
            // external viewer and the load is cancelled; the next one stops loading, resets the
            // flag and returns false.
            if (urlString.Contains("adobe"))
            {
                if (!ReaderCalled)
                {
                    ReaderCalled = true;
                    Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                    view.Context.StartActivity(intent);

                    return true;
                }
                else
                {
                    view.StopLoading();
                    ReaderCalled = false;

                    return false;
                }
            }

            // Opens the dialer only when a TelephonyManager is available; the load is cancelled
            // either way, so the WebView never tries to open the tel: URL itself.
            if (urlString.Contains("tel:"))
            {
                if (ParentAc.GetSystemService(Android.Content.Context.TelephonyService) is TelephonyManager)
                {
                    Intent intent = new Intent(Intent.ActionDial);
                    intent.SetData(Android.Net.Uri.Parse(urlString));
                    view.Context.StartActivity(intent);
                }

                return true;
            }

            if (urlString.Contains("mailto:"))
            {
                Intent intent = new Intent(Intent.ActionSendto);
                intent.SetData(Android.Net.Uri.Parse(urlString));
                view.Context.StartActivity(intent);

                return true;
            }

            // Statements and legal documents are downloaded through DownloadManager while the
            // WebView is also allowed to load the URL.
            if (urlString.Contains("viewstatement") || urlString.Contains("getlegaldocument"))
            {
                DownloadStatement(url);
                return false;
            }

            if (urlString.StartsWith("nxt:", StringComparison.Ordinal) ||
                urlString.Contains("myaccount") ||
                urlString.Contains("login") ||
                urlString.Contains("continueshopping") ||
                urlString.Contains("account") ||
                urlString.Contains("homepage") ||
                urlString.Contains("privacy") ||
                urlString.Contains("shoppingbag") ||
                urlString.Contains("ordertracking"))
            {
                urlString = urlString.TrimEnd(new[] { '/' });
                string[] path = urlString.Split(new[] { '/' });
                switch (path.LastOrDefault())
                {
                    case "ordertracking":
                        // Order tracking counts as a logged-in page: cookies are refreshed in the
                        // background and back navigation is reported as unavailable.
                        _clientSession.IsLoggedIn = true;
                        ClientSession.BranchLoggedInState = true;

                        _clientSession.UpdateApplicationCookies(false).FireAndForget();
                        OnCanGoBackChanged(false);
                        break;
                    case "shoppingbag" or "bagreconciled" or "bagreconciledstaff":
                        // The bag links hand the URL to the view model, request a close after the
                        // next finished page, open the native bag and cancel the load.
                        ViewModel.HandleDescrepancy(url);

                        ClosePrt = true;
                        _messageHub.PublishAsync(new ShoppingBagMessage());

                        return true;
                    case "continueshopping":
                        // Closes the navigation drawer when hosted by StartPhoneActivity, then
                        // shows the native home screen while the load continues.
                        var _baseWeb = ParentAc as StartPhoneActivity;
                        _baseWeb?.drawerLayout?.CloseDrawers();

                        _messageHub.PublishAsync(new HomeMessage());
                        break;
                    case "homepage":
                        // Always requests a close after the next finished page; with the tab bar
                        // on, the load is also stopped and the native home screen is shown.
                        ClosePrt = true;
                        if (_featureService.IsFeatureActive("AndroidTabBar"))
                        {
                            view.StopLoading();
                            _messageHub.PublishAsync(new HomeMessage());
                        }

                        break;
                    case "account":
                        // The first account navigation after checkout is completed closes My
                        // Account and the host and cancels the load, and the checkout flag is
                        // reset.
                        if (CheckoutCompleted)
                        {
                            CheckoutCompleted = false;
                            view.StopLoading();
                            view.ClearHistory();
                            _messageHub.PublishAsync(new MyAccountMessage(MyAccountMessageInstruction.Close));
                            CloseParent();

                            return true;
                        }

                        // After a completed workflow the account page is passed through without
                        // clearing history; otherwise history is cleared once the page has loaded.
                        if (WorkFlowComplete)
                        {
                            PassThroughMyAccount = true;
                        }

                        if (!PassThroughMyAccount)
                        {
                            ClearHistory = true;
                        }

                        UpdateCB?.Invoke();

                        // An "nxt:" account link also closes the host after its page finishes.
                        if (url.ToLower().StartsWith("nxt:", StringComparison.Ordinal))
                        {
                            ClosePrt = true;
                        }

                        break;
                    case "login":
                        // Adds an email cookie for the stored username so the login page can use
                        // it, and marks that a login was requested.
                        ClearHistory = true;
                        LoginCalled = true;
                        CookieHelper.AddUserEmailCookie(ViewModel?.keychainUsername, uri);
                        break;
                    case "logout":
                        // Clears login state right away, then signs out and closes in the
                        // background; the load is cancelled.
                        LoginCalled = false;
                        view.ClearHistory();
                        _clientSession.IsLoggedIn = false;
                        ClientSession.BranchLoggedInState = false;

                        if (_clientSession.AppConfig != null)
                        {
                            // Clearing the first name removes the signal that the
                            // credential-capture path uses to mark the session as logged in.
                            _clientSession.AppCookies.FirstName = null;
                        }

                        LogoutAndCloseAsync().FireAndForget();

                        return true;

                    case "myaccount":

                        // As with account, a completed workflow turns on pass-through;
                        // WorkFlowComplete is then reset.
                        if (WorkFlowComplete)
                        {
                            PassThroughMyAccount = true;
                        }

                        WorkFlowComplete = false;

                        break;
                    case "rebuild":
                        // Cancels this load; the async method reloads the same URL itself once the
                        // bag has been merged.
                        UpdateAndMergeSessionForRebuildNotificationAsync(view, url).ConfigureAwait(false);
                        return true;
                }
            }

            // A failed account page clears history and goes back in the host activity, and the
            // load continues.
            if (ViewModel?.IsFailedAccountPage(url) == true)
            {
                ParentWebView.ClearHistory();
                ParentAc.OnBackPressed();
            }
            else if (urlString.Contains("terms?"))
            {
            }
            else if (url.Contains("#browser"))
            {
                Alert.Show(TranslationProvider.Translate("You are leaving the app"),
                    TranslationProvider.Translate("Sorry, this is not yet available in app.") + " " + TranslationProvider.Translate("Selecting OK will transfer you to our Mobile site to continue browsing."),
                    true, (bool okclicked) =>
                    {
                        if (okclicked)
                        {
                            Intent intent = new Intent(Intent.ActionView);
                            intent.SetData(Android.Net.Uri.Parse(url.Replace("#browser", "")));
                            view.Context.StartActivity(intent);
                        }
                    });

                view.Reload();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Downloads a statement as a PDF into the public Downloads folder and records its path on
        /// AppBroadcastReceiver, so the receiver can find the file.
        /// </summary>
        private void DownloadStatement(string url)
        {
            var fileName = GetFilenameFromUrl(url);
            var downloadRequest = CreateDownloadRequest(url, fileName);

            AppBroadcastReceiver.StatementFilePath = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path + Java.IO.File.Separator + fileName;

            // Below Android 13 the legacy storage permission is needed. If it is denied, the
            // request is stored and a permission prompt is shown instead of enqueueing the
            // download.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Tiramisu && ContextCompat.CheckSelfPermission(this.ParentAc, Android.Manifest.Permission.WriteExternalStorage) == Permission.Denied)
            {
                RequestPermissionsAndDownloadIfAllowed(downloadRequest);
                return;
            }

            var dm = (DownloadManager)ParentAc.GetSystemService(Context.DownloadService);
            dm.Enqueue(downloadRequest);
        }

        private void RequestPermissionsAndDownloadIfAllowed(DownloadManager.Request downloadRequest)
        {
            if (this.ParentAc is StartBaseActivity startBaseActivity)
            {
                // The request is kept on the activity only when it is a StartBaseActivity, so the
                // download can continue after the permission result.
                startBaseActivity.PendingWebViewRequest = downloadRequest;
            }
            // Request code 122 identifies this request in the activity's permission result
            // callback.
            AndroidX.Core.App.ActivityCompat.RequestPermissions(ParentAc,
                new string[] { Android.Manifest.Permission.WriteExternalStorage },
                122);
        }

        /// <summary>
        /// Uses the last path segment plus ".pdf"; for example ".../viewstatement/123" gives
        /// "123.pdf". Any query string stays in the name.
        /// </summary>
        private static string GetFilenameFromUrl(string url)
        {
            return url.Split('/').Last() + ".pdf";
        }

        /// <summary>
        /// Builds the DownloadManager request. The WebView's cookies for the URL are copied into
        /// the request, because the download runs outside the WebView's session.
        /// </summary>
        private static DownloadManager.Request CreateDownloadRequest(string url, string filename)
        {
            var request = new DownloadManager.Request(Android.Net.Uri.Parse(url));
            request.AddRequestHeader("Cookie", CookieManager.Instance.GetCookie(url));
            request.AllowScanningByMediaScanner();
            request.SetMimeType("application/pdf");
            request.SetAllowedNetworkTypes(DownloadNetwork.Mobile | DownloadNetwork.Wifi);
            request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
            request.SetTitle(filename);
            request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, filename);
            return request;
        }

        /// <summary>
        /// Signs out fully, then either switches to the Shop tab and marks the logout for the page
        /// callbacks (tab bar on) or shows the native home screen, and finally closes the host.
        /// </summary>
        async Task LogoutAndCloseAsync()
        {
            await _keychainService.HardSignOut();

            if (_featureService.IsFeatureActive("AndroidTabBar"))
            {
                (ParentAc as StartTabbedActivity)?.SwitchTab(ValvaVexTab.Shop);
                _justLoggedOut = true;
                ViewModel.RemoveLingeriePassDetailsFromLocalStorage();
            }
            else
            {
                _messageHub.PublishAsync(new HomeMessage());
            }

            CloseParent();
        }

        /// <summary>
        /// Fills in and submits the stored credentials. Each step runs in the callback of the
        /// previous script, so the fields are set in order before submit. With Auth0 on, the
        /// "username" field is tried first, and an empty script result falls back to the other
        /// form.
        /// </summary>
        private void AutoLogin()
        {
            ParentAc.RunOnUiThread(() =>
            {
                //Check if Auth2.0 is active to login after verifying the username field.
                if (_featureService.IsFeatureActive("Auth0"))
                {
                    SetFieldValue("username", ViewModel?.keychainUsername, new ValueCallback(val =>
                    {
                        if (!string.IsNullOrEmpty(val))
                        {
                            SetFieldValue("password", ViewModel?.keychainPassword, new ValueCallback(resResponse =>
                            {
                                SubmitForm();
                            }));
                        }
                        else
                        {
                            SetNextLogin();
                        }
                    }));
                }
                else
                {
                    SetNextLogin();
                }
            });
        }

        /// <summary>
        /// Fills the fields of the other login form: the username into "EmailOrAccountNumber", the
        /// password into "Password" and then "password", then submits.
        /// </summary>
        private void SetNextLogin()
        {
            SetFieldValue("EmailOrAccountNumber", ViewModel?.keychainUsername, new ValueCallback(val =>
            {
                SetFieldValue("Password", ViewModel?.keychainPassword, new ValueCallback(resResponse =>
                {
                    SetFieldValue("password", ViewModel?.keychainPassword, new ValueCallback(a => { SubmitForm(); }));
                }));
            }));
        }

        /// <summary>
        /// Sets a field by element id on the UI thread. The value is turned into a JSON string
        /// literal so quotes are escaped; for example a"b becomes "a\"b", and null becomes "". The
        /// id is inserted as given.
        /// </summary>
        private void SetFieldValue(string formId, string newValue, IValueCallback callback)
        {
            ParentAc.RunOnUiThread(() =>
            {
                ParentWebView?.EvaluateJavascript("document.getElementById(\"" + formId + "\").value = " + JsonConvert.SerializeObject(newValue ?? string.Empty), callback);
            });
        }

        /// <summary>
        /// Sets _fromBiometricLogin before submitting, so the POST that follows is sent again by
        /// ShouldInterceptRequest. With Auth0 on, the first form is submitted, and an empty script
        /// result falls back to SubmitNextLogin.
        /// </summary>
        private void SubmitForm()
        {
            // Set even when ViewModel is null and nothing is submitted.
            _fromBiometricLogin = true;

            if (ViewModel != null)
            {
                if (_featureService.IsFeatureActive("Auth0"))
                {
                    ParentAc.RunOnUiThread(() =>
                    {
                        ParentWebView?.EvaluateJavascript("document.forms[0].submit();",
                            new ValueCallback(val =>
                            {
                                if (!string.IsNullOrEmpty(val))
                                {
                                    // The tracked user is anonymized before JustLoggedIn is set,
                                    // so OnPageFinished judges the outcome of this login.
                                    _exponeaTrackingService.AnonymizeUser();

                                    ViewModel.JustLoggedIn = true;

                                }
                                else
                                {
                                    SubmitNextLogin();
                                }
                            }));
                    });
                }
                else
                {
                    SubmitNextLogin();
                }
            }
        }

        /// <summary>
        /// Submits the form named "userlogin" and marks the login as just submitted once the script
        /// returns.
        /// </summary>
        private void SubmitNextLogin()
        {
            ParentAc.RunOnUiThread(() =>
            {
                ParentWebView?.EvaluateJavascript("document.userlogin.submit();",
                    new ValueCallback(val =>
                    {

                        if (ViewModel != null)
                        {
                            _exponeaTrackingService.AnonymizeUser();

                            ViewModel.JustLoggedIn = true;
                        }
                    }));
            });
        }

        /// <summary>
        /// Stores the raw script result for the first field named __RequestVerificationToken;
        /// ShouldInterceptRequest sends this value as the token.
        /// </summary>
        public void SetVerificationToken(Android.Webkit.WebView webView)
        {
            webView.EvaluateJavascript("document.getElementsByName('__RequestVerificationToken')[0].value",
                new ValueCallback(val =>
                {
                    _verificationToken = val;
                }));
        }

        /// <summary>
        /// Reads the username only when none is held yet. With Auth0 on it tries the "username"
        /// field and falls back to the other form when the result is empty.
        /// </summary>
        public void StoreUsername(Android.Webkit.WebView webView)
        {
            if (ViewModel != null && string.IsNullOrEmpty(ViewModel.LocalUsername))
            {
                if (_featureService.IsFeatureActive("Auth0"))
                {
                    GetFieldValue(webView, "username", new ValueCallback(val =>
                    {
                        if (!string.IsNullOrEmpty(val))
                        {
                            ViewModel.LocalUsername = val;
                            StoreUserNamePasswordInKeychain();
                        }
                        else
                        {
                            StoreNextUsername(webView);
                        }
                    }));
                }
                else
                {
                    StoreNextUsername(webView);
                }
            }
        }

        /// <summary>
        /// Queries both candidate fields. Whichever callback first brings a value sets
        /// LocalUsername; the other one then skips it because LocalUsername is no longer empty.
        /// </summary>
        private void StoreNextUsername(Android.Webkit.WebView webView)
        {
            GetFieldValue(webView, "EmailOrAccountNumber", new ValueCallback(val =>
            {
                if (!string.IsNullOrEmpty(val) && ViewModel != null && string.IsNullOrEmpty(ViewModel.LocalUsername))
                {
                    ViewModel.LocalUsername = val;
                    StoreUserNamePasswordInKeychain();
                }
            }));

            GetFieldValue(webView, "Email", new ValueCallback(val =>
            {
                if (!string.IsNullOrEmpty(val) && ViewModel != null && string.IsNullOrEmpty(ViewModel.LocalUsername))
                {
                    ViewModel.LocalUsername = val;
                    StoreUserNamePasswordInKeychain();
                }
            }));
        }

        /// <summary>
        /// Reads the password only when none is held yet. continueWithAction runs after a value is
        /// stored from the "password" field.
        /// </summary>
        public void StorePassword(Android.Webkit.WebView webView, Action continueWithAction = null)
        {
            if (ViewModel != null && string.IsNullOrEmpty(ViewModel.LocalPassword))
            {
                if (_featureService.IsFeatureActive("Auth0"))
                {
                    GetFieldValue(webView, "password", new ValueCallback((val) =>
                    {
                        if (!string.IsNullOrEmpty(val))
                        {
                            ViewModel.LocalPassword = val;
                            StoreUserNamePasswordInKeychain();
                            continueWithAction?.Invoke();
                        }
                        else
                        {
                            StoreNextPassword(webView);
                        }
                    }));

                }
                else
                {
                    StoreNextPassword(webView);
                }
            }
        }

        /// <summary>
        /// Reads the "Password" field and stores the credentials once both are present.
        /// </summary>
        private void StoreNextPassword(Android.Webkit.WebView webView, Action continueWithAction = null)
        {
            GetFieldValue(webView, "Password", new ValueCallback((val) =>
            {
                if (!string.IsNullOrEmpty(val))
                {
                    ViewModel.LocalPassword = val;
                    StoreUserNamePasswordInKeychain();
                    continueWithAction?.Invoke();
                }
            }));
        }

        /// <summary>
        /// The field value comes back through the callback as the script result; the element is
        /// looked up by id.
        /// </summary>
        public void GetFieldValue(Android.Webkit.WebView webView, string formId, IValueCallback callback)
        {
            webView.EvaluateJavascript("document.getElementById(\"" + formId + "\").value", callback);
        }

        /// <summary>
        /// Saves only when both values are present, and then sets JustLoggedIn so OnPageFinished
        /// evaluates the result of this login.
        /// </summary>
        private void StoreUserNamePasswordInKeychain()
        {
            if (ViewModel != null)
            {
                if (!string.IsNullOrEmpty(ViewModel.LocalUsername) && !string.IsNullOrEmpty(ViewModel.LocalPassword))
                {
                    _keychainService.SaveToKeychain(ViewModel.LocalUsername, ViewModel.LocalPassword);
                    ViewModel.JustLoggedIn = true;
                }
            }
        }

        /// <summary>
        /// Reads the text of the first ".nx-alertbody" element. If it contains "temporary hold",
        /// whatever its case, the session is flagged for a forced sign-out.
        /// </summary>
        private void CheckForTemporaryHoldAccount()
        {
            ParentWebView.EvaluateJavascript("$('.nx-alertbody')[0].innerText",
                new ValueCallback(val =>
                {
                    if (val?.ToLower()?.Contains("temporary hold") == true)
                    {
                        _clientSession.ForceSignOut = true;
                    }
                }));
        }

        /// <summary>
        /// Translates the title before it is shown on a BaseWebFragment; other fragment types are
        /// ignored.
        /// </summary>
        private void SetFragmentTitle(string title)
        {
            (ParentFragment as BaseWebFragment)?
                .SetPageTitleText(TranslationProvider.Translate(title));
        }

        /// <summary>
        /// WebView calls this off the UI thread, which is why UI work is posted and this thread can
        /// block. Only a POST to a URL containing "/Login" (case-sensitive) after an automatic
        /// submit, with a stored username, is sent again through OkHttp using the stored
        /// credentials. Every other request goes to the base implementation.
        /// </summary>
        public override WebResourceResponse? ShouldInterceptRequest(Android.Webkit.WebView? view, IWebResourceRequest? request)
        {
            try
            {

                if (request.Method == "POST" && request.Url.ToString().Contains("/Login"))
                {
                    if (!string.IsNullOrEmpty(ViewModel?.keychainUsername) && _fromBiometricLogin)
                    {
                        ParentAc.RunOnUiThread(() =>
                        {
                            // Adds the "disabled" class to the sign-in button while the native
                            // request runs.
                            view?.EvaluateJavascript("document.getElementById(\"SignInBtn\").classList.add(\"disabled\");",
                                new ValueCallback(val =>
                                {
                                }));
                        });

                        // Cleared before the network call, so a later login POST goes through the
                        // WebView unless SubmitForm sets the flag again.
                        _fromBiometricLogin = false;

                        // Redirects are not followed, so the Location header of a redirect reaches
                        // this code. Connect, write and read each time out after 30 seconds, and
                        // cookies go through CustomCookieJar.
                        var client = new OkHttpClient().NewBuilder()
                            .FollowRedirects(false)
                            .FollowSslRedirects(false)
                            .ConnectTimeout(30L, Java.Util.Concurrent.TimeUnit.Seconds)
                            .WriteTimeout(30L, Java.Util.Concurrent.TimeUnit.Seconds)
                            .ReadTimeout(30L, Java.Util.Concurrent.TimeUnit.Seconds)
                            .CookieJar(new CustomCookieJar())
                            .Build();

                        // Field names for the other login form, used unless the Auth0 check below
                        // finds a value in "username".
                        var userFieldID = "EmailOrAccountNumber";
                        var passFieldID = "Password";

                        //Check if Auth2.0 is active to login after verifying the username field.
                        if (_featureService.IsFeatureActive("Auth0"))
                        {
                            // The field has to be read on the UI thread, so this thread waits on
                            // Result until the script callback sets the value.
                            var usernameFieldResult = new TaskCompletionSource<string>();
                            ParentAc.RunOnUiThread(() =>
                            {
                                GetFieldValue(view, "username", new ValueCallback(val =>
                                {
                                    usernameFieldResult.TrySetResult(val);
                                }));
                            });

                            var usernameValue = usernameFieldResult.Task.Result;
                            if (!string.IsNullOrEmpty(usernameValue))
                            {
                                userFieldID = "username";
                                passFieldID = "password";
                            }
                        }

                        // The form body carries the stored username and password under the chosen
                        // field names, the saved verification token and a fixed ContentClass
                        // value.
                        var formBody = new FormBody.Builder()
                        .Add(userFieldID, ViewModel?.keychainUsername)
                        .Add(passFieldID, ViewModel?.keychainPassword)
                        .Add("__RequestVerificationToken", _verificationToken)
                        .Add("ContentClass", "login pw")
                        .Build();

                        // Two extra headers are added first, and then every header of the original
                        // WebView request is copied.
                        var requestBuilder = new Request.Builder()
                        .Url(request.Url.ToString().Trim())
                        .Post(formBody)
                        .AddHeader("X-acf-sensor-data".ToUpper(), CookieManagerExtensions.GetAkamaiSensorDataCookieValue())
                        .AddHeader("X-NXAPIConsumer", "Android");

                        foreach (var header in request.RequestHeaders)
                        {
                            requestBuilder.AddHeader(header.Key, header.Value);
                        }

                        var nxtRequest = requestBuilder.Build();

                        // A blocking call, which is allowed because this callback is not on the UI
                        // thread.
                        var response = client.NewCall(nxtRequest).Execute();

                        if (response.IsRedirect)
                        {
                            var location = response.Header("Location");
                            if (!string.IsNullOrEmpty(location))
                            {
                                // The Location value becomes an HTML-escaped JSON string literal,
                                // so it cannot end the script early. For example
                                // "/secure/myaccount" gives <script>location.href =
                                // "/secure/myaccount"</script>, which makes the WebView follow the
                                // redirect itself.
                                var locationLiteral = JsonConvert.SerializeObject(location, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
                                var responseHtml = $"<script>location.href = {locationLiteral}</script>";

                                return new WebResourceResponse("text/html", "utf-8", new MemoryStream(System.Text.Encoding.ASCII.GetBytes(responseHtml)));
                            }
                        }
                        else
                        {
                            // A non-redirect response body is passed on as text/html in UTF-8,
                            // whatever type the server sent. A redirect without a Location header
                            // falls through to the base implementation.
                            return new WebResourceResponse("text/html", "utf-8", response.Body().ByteStream());
                        }
                    }
                }

                return base.ShouldInterceptRequest(view, request);
            }
            catch (Exception)
            {
                // Any failure clears the flag and the stored credentials, then hands the request
                // to the base implementation.
                _fromBiometricLogin = false;
                _keychainService.ClearKeychain(false);

                return base.ShouldInterceptRequest(view, request);
            }
        }
        /// <summary>
        /// Stops the current load, refreshes the app cookies, merges the previous shopping bag from
        /// those cookies, resets the rebuild flag and then reloads the same URL; null arguments
        /// skip all of it.
        /// </summary>
        async Task UpdateAndMergeSessionForRebuildNotificationAsync(Android.Webkit.WebView view, string url)
        {
            if (view != null && url != null)
            {
                view.StopLoading();
                await _clientSession.UpdateApplicationCookies(false);
                await _orderService.MergeBagAsync(_clientSession.AppCookies.PreviousShoppingBagId);
                await _trackingService?.ResetRebuildFlag();
                view.LoadUrl(url);
            }
        }

        /// <summary>
        /// Sends the error description, request URL and error code to the error-reporting agent
        /// before the base handling.
        /// </summary>
        public override void OnReceivedError(Android.Webkit.WebView view, IWebResourceRequest request, WebResourceError error)
        {
            //Prisatix : error reporting
            Prisatix.Xamarin.Agent.Instance.ReportErrorStacktrace("WebView Client", error.DescriptionFormatted.ToString(), request.Url.ToString(), error.ErrorCode.ToString());
            base.OnReceivedError(view, request, error);
        }

        /// <summary>
        /// Shared static handler that callers add to and remove from ParentWebView.Touch to block
        /// touches; because it is one static method, each removal undoes one earlier addition.
        /// </summary>
        static void BlockTouch(object sender, Android.Views.View.TouchEventArgs e)
        {
            // Do nothing - just to block the touch
        }
    }
}
