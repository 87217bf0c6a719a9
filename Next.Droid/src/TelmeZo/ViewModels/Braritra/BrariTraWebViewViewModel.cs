/*
 * The view model classifies each URL the web view reaches by matching it against path lists and
 * hard-coded fragments, and it reacts to some of them by publishing messages (help, external
 * launch, account redirect, Experian result) on the shared hub. Several checks also record state
 * as a side effect: LogInComplete, IsFailed, IsSecciActive, ExperianResultPageShown and the
 * session's NewUserJourney. Callers therefore read those members only after the relevant check has
 * run. Credentials come from the keychain in the constructor and from the write-once LocalUsername
 * and LocalPassword. The static pair CreateTransferData and TransferSessionRequest fetch redirect
 * data into a static field that all instances share.
 */
using System.Net.Http;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Web;
using Akavache;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Enumerations;
using TelmeZo.Enumerations.Braritra;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Messages.Braritra;
using TelmeZo.Models.Braritra;
using AlmeTix.Shared.Services.Order;
using AlmeTix;
using AlmeTix.Shared;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Models.International;
using System.Threading.Tasks;
using AlmeTix.Shared.Infrastructure;
using TelmeZo.Models;
using StringExtensions = TelmeZo.Extensions.StringExtensions;
using TinyMessenger;

namespace TelmeZo.ViewModels.Braritra
{
    public class BrariTraWebViewViewModel : BaseViewModel
    {
        protected bool justLoggedIn;
        public bool justLoggedOut;
        protected bool logInComplete;

        private string _localUsername;
        private string _localPassword;

        public string keychainUsername;
        public string keychainPassword;
        public bool JustLoggedIn { get => justLoggedIn; set { justLoggedIn = value; this.Raise("JustLoggedIn"); } }
        public bool LogInComplete { get => logInComplete; set { logInComplete = value; this.Raise("LogInComplete"); } }
        public bool IsSecciActive { get; set; }
        public bool IsFraudCheckActive { get; set; }
        /// <summary>
        /// The setter is write-once: it accepts a value only while the backing field is null or
        /// empty. For example, setting "a" and then "b" leaves "a". Setting null or "" first leaves
        /// the field empty, so a later value still sticks.
        /// </summary>
        public string LocalUsername
        {
            get => _localUsername;
            set
            {
                if (string.IsNullOrEmpty(_localUsername))
                    _localUsername = value;

            }
        }
        /// <summary>
        /// Uses the same write-once rule as LocalUsername, so the first non-empty password captured
        /// is the one later sent in Experian result messages.
        /// </summary>
        public string LocalPassword
        {
            get => _localPassword;
            set
            {
                if (string.IsNullOrEmpty(_localPassword))
                    _localPassword = value;
            }
        }
        public string TitleText;
        public string CurrentTitleText;
        public bool ExperianResultPageShown;
        public bool IsFailed;
        public bool pinEnabled;
        // BrariTra urls
        public string[] LoginPages = new[] { "secure/account/Login", "secure/account/Register.aspx",
            "/myaccount/braritra/signin", "secure/account/Register", "secure/account/Login/RegistrationEmailMatched",
            "secure/account/myaccount/braritra/signin?app=newin", "secure/account/LoginMatched.aspx", 
            "/secure/account/MyAccount/braritra?creditAccountType=NP","/secure/account/myaccount/braritra/braritraapp" };

        /// <summary>
        /// IsShouldCaptureUserPassPage matches these entries as case-insensitive URL suffixes, so a
        /// trailing query string stops the match.
        /// </summary>
        public string[] ShouldCaptureUserPassPage = new[] { "secure/account/myaccount/braritra/signin" };
        public string[] PostLoginPages = new[] { "secure/account/myaccount", "secure/checkout/delivery", "/secure/account/MyAccount/Welcome.aspx", "secure/account/myaccount/updatesignIndetails" };
        public string[] FailedAccountPages = new[] { "secure/account/MyAccount/braritra/Error" };
        public string[] HelpPages = new[] { "help/cookies-and-privacy-policy/", "/privacy", "help/terms-and-conditions/" };
        public string[] ExternalPages = new[] { "storelocator", "terms#vipsale" };
        /// <summary>
        /// Unlike the suffix lists, these entries are matched as lowercase substrings anywhere in
        /// the URL by ShouldHideLoadingSpinner.
        /// </summary>
        public string[] DisplayPages = new[] { "/secure/account/login", "/error", "/secure/account/myaccount/braritra/experiancheckoffline", "/secure/account/register", "/secure/account/myaccount/braritra?creditaccounttype=np" };
        private readonly ITinyMessengerHub _messageHub;

        /// <summary>
        /// These fields are static, so one value is shared by every instance of this view model.
        /// </summary>
        public static string baseUrl;
        public static string scheme;
        public bool TabViewPresentation;
        private readonly IKeychainService _keychainService;
        private readonly IClientSession _clientSession;
        /// <summary>
        /// The status stays NotSet unless the cache read in GetTouchIDStatus returns a stored
        /// value.
        /// </summary>
        public BiometricsStatus touchIdStatus = BiometricsStatus.NotSet;


        public BrariTraWebViewViewModel(IClientSession clientSession, ITinyMessengerHub messageHub, IKeychainService keychainService)
        {
            _keychainService = keychainService;
            pinEnabled = keychainService?.PinEnabled ?? false;
            _messageHub = messageHub;
            // Every construction publishes one analytics screen message.
            _messageHub.PublishMessage(new AnalyticsMessage("BrariTra Web", "BrariTra Web"));

            // Keychain credentials are copied once into the public fields. When no pair is stored,
            // both fields stay null, and IsPostLoginAction then has nothing to fall back on.
            var unamePass = keychainService.GetUsernamePasswordFromKeychain();
            if (unamePass != null)
            {
                keychainUsername = unamePass.Item1;
                keychainPassword = unamePass.Item2;
            }
            // The call blocks until the biometrics setting has been read, so the constructor does
            // not return before touchIdStatus is settled.
            GetTouchIDStatus();

            this._clientSession = clientSession;
        }

        private void GetTouchIDStatus()
        {
            // The cache read runs on the thread pool and is waited on synchronously. Any
            // exception, including a missing "UseTouchId" key, falls back to NotSet rather than
            // escaping the constructor.
            Task.Run(async () =>
            {
                try
                {
                    touchIdStatus = await BlobCache.LocalMachine.GetObject<BiometricsStatus>("UseTouchId");
                }
                catch (Exception e)
                {
                    touchIdStatus = BiometricsStatus.NotSet;
                }
            }).Wait();
        }

        /// <summary>
        /// A URL counts as a login page when it ends with any LoginPages entry, ignoring case. For
        /// example, ".../secure/account/Login" matches, but ".../secure/account/Login?x=1" does
        /// not. A null URL or a null array gives false.
        /// </summary>
        public bool IsLoginPage(string url)
        {
            if (LoginPages != null)
            {
                foreach (var loginPage in LoginPages)
                {
                    if (url != null && url.EndsWith(loginPage, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }

                return false;
            }

            return false;
        }

        public bool IsShouldCaptureUserPassPage(string url)
        {
            if (ShouldCaptureUserPassPage != null)
            {
                foreach (var loginPage in ShouldCaptureUserPassPage)
                {
                    if (url != null && url.EndsWith(loginPage, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// On a suffix match, this method also flips LogInComplete to true once, which raises its
        /// change notification only on the false-to-true transition. Passing setLoginComplete false
        /// makes it a pure test.
        /// </summary>
        public bool IsPostLoginPage(string url, bool setLoginComplete = true)
        {
            if (PostLoginPages != null)
            {
                foreach (var loginPage in PostLoginPages)
                {
                    if (url != null && url.EndsWith(loginPage, StringComparison.OrdinalIgnoreCase))
                    {
                        if (setLoginComplete && !LogInComplete)
                            LogInComplete = true;

                        return true;
                    }
                }

                return false;
            }

            return false;
        }

        public bool ShouldHideLoadingSpinner(string url)
        {
            return DisplayPages != null &&
                   DisplayPages.Any(page => url != null && url.ToLower().Contains(page.ToLower()));
        }

        /// <summary>
        /// IsFailed is overwritten on every call, so checking a non-failure URL clears a failure
        /// recorded earlier.
        /// </summary>
        public bool IsFailedPage(string url)
        {
            IsFailed = url != null && (url.EndsWith("Error", StringComparison.OrdinalIgnoreCase) ||
                        url.EndsWith("ExperianCheckOffline", StringComparison.OrdinalIgnoreCase));

            return IsFailed;
        }

        public bool IsPostLogOutPage(string url)
        {
            return url != null && url.EndsWith("logout", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// This method only ever sets NewUserJourney to false, when the URL contains
        /// "LoginMatched". Other URLs leave the session flag untouched.
        /// </summary>
        public void IsLoginMatched(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                if (url.Contains("LoginMatched", StringComparison.OrdinalIgnoreCase))
                {
                    _clientSession.NewUserJourney = false;
                    return;
                }
            }
        }

        /// <summary>
        /// A match also marks the session as a new-user journey. A non-match leaves NewUserJourney
        /// as it was.
        /// </summary>
        public bool IsRegisterPage(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                if (url.Contains("Register.aspx", StringComparison.OrdinalIgnoreCase))
                {
                    _clientSession.NewUserJourney = true;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Surrounding whitespace is trimmed before the suffix test. IsSecciActive is recomputed on
        /// each call.
        /// </summary>
        public bool IsSecciPage(string url)
        {
            IsSecciActive = url != null && url.Trim().EndsWith("creditAccountType=NP", StringComparison.OrdinalIgnoreCase);
            return IsSecciActive;
        }
        /// <summary>
        /// Only a "terms-and-conditions" URL gets the terms help message. Any other help match,
        /// such as one containing "/privacy", publishes the cookies-and-privacy-policy message.
        /// Either way the method returns true, so the caller can stop the web navigation.
        /// </summary>
        public bool IsHelpPage(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return false;

            if (HelpPages.Where(hp => url.Contains(hp, StringComparison.OrdinalIgnoreCase)).FirstOrDefault() != null)
            {
                if (url.Contains("terms-and-conditions"))
                {
                    MessageHub.Current.PublishAsync(new HelpMessage("terms-and-conditions") { OriginatedFromWebView = true });
                    return true;
                }

                MessageHub.Current.PublishAsync(new HelpMessage("cookies-and-privacy-policy") { OriginatedFromWebView = true });
                return true;
            }

            return false;
        }

        public bool IsCreditLink(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return false;
            return url.ToLower().Contains("/credit");
        }

        /// <summary>
        /// The checks run in a fixed order: shopping URLs first, then the credit-account redirect,
        /// then the app-error result page. The first match wins and returns true.
        /// </summary>
        public bool CheckIsShoppingPageOrCreditLink(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            
            if (url.ToLower().Contains("/braritra/shopnext") || url.ToLower().Contains("/braritra/braritrahome") || url.IsShoppingUrl())
            {
                return true;
            }

            if(url.ToLower().Contains("creditaccount/braritra"))
            {
                _clientSession.NewUserJourney = true;
                var uri = new Uri(url);
                var baseUrl = uri.Scheme + "://" + uri.Host + "/secure/account/myaccount/braritra/signin";
                MessageHub.Current.PublishAsync(new BrariTraMyAccountMessage { TargetUrl = baseUrl });

                return true;
            }

            // The two query values are parsed into enums by name. A missing or unknown value makes
            // Enum.Parse throw, which the empty catch absorbs, and the method returns false.
            // ExperianResultPageShown is set before parsing, so it stays true even then.
            if (url.ToLower().Contains("braritra/apperror"))
            {

                try
                {
                    var uri = new Uri(url);
                    var querystringCollection = HttpUtility.ParseQueryString(uri.Query);
                    if (querystringCollection != null)
                    {
                        ExperianResultPageShown = true;

                        var experianResult = new ExperianCheckResponse
                        {
                            AuthOutcome = (AuthenticationOutcome)Enum.Parse(typeof(AuthenticationOutcome), querystringCollection.Get("AuthenticationOutcome")),
                            AuthResult = (AuthenticationResult)Enum.Parse(typeof(AuthenticationResult), querystringCollection.Get("AuthenticationResult"))
                        };
                        MessageHub.Current.PublishAsync(new ExperianResultMessage(experianResult)
                        {
                            Username = LocalUsername,
                            Password = LocalPassword
                        });
                        return true;
                    }
                }
                catch { }
            }

            return false;
        }

        /// <summary>
        /// This method reads the credentials fresh from the keychain instead of using the copies
        /// taken in the constructor, so it reflects any keychain change made since.
        /// </summary>
        public void ShowWelcomeToBrariTra()
        {
            var experianResult = new ExperianCheckResponse
            {
                AuthResult = AuthenticationResult.Authenticated,
                NewUserJourney = true
            };

            var unamePass = _keychainService.GetUsernamePasswordFromKeychain();
            MessageHub.Current.PublishAsync(new ExperianResultMessage(experianResult)
            {
                Username = unamePass?.Item1,
                Password = unamePass?.Item2,
            });
            return;
        }

        /// <summary>
        /// Keychain credentials fill in only when both local values are empty. Because the setters
        /// are write-once, they cannot replace a value that was already captured.
        /// </summary>
        public void IsPostLoginAction()
        {
            ExperianResultPageShown = true;

            if (string.IsNullOrEmpty(LocalUsername) && string.IsNullOrEmpty(LocalPassword))
            {
                LocalUsername = keychainUsername;
                LocalPassword = keychainPassword;
            }

            MessageHub.Current.PublishAsync(new ExperianResultMessage(new ExperianCheckResponse
            {
                AuthResult = AuthenticationResult.Authenticated,
                AuthOutcome = AuthenticationOutcome.AuthenticationSuccessfulCaptureSq
            })
            {
                Username = LocalUsername,
                Password = LocalPassword
            });
        }

        /// <summary>
        /// An external URL is one containing any ExternalPages entry, ignoring case. On a match the
        /// URL is handed off through LaunchExternalUrlMessage.
        /// </summary>
        public bool ShouldLaunchExternal(string url)
        {
            if (!string.IsNullOrWhiteSpace(url) &&
                ExternalPages.FirstOrDefault(pa => url.Contains(pa, StringComparison.OrdinalIgnoreCase)) != null)
            {
                MessageHub.Current.PublishAsync(new LaunchExternalUrlMessage(this, url));
                return true;
            }

            return false;
        }

        /// <summary>
        /// The URL is changed through ref only when it contains "/braritra/signin", lacks
        /// "?app=newin", and LocalUsername differs from the keychain username. When the keychain
        /// has no pair, "NotAvailable" stands in for the username. For example, with keychain user
        /// "a" and LocalUsername still null, the marker is appended and the method returns true.
        /// </summary>
        public bool IsFirstRunSignIn(ref string url)
        {
            string lowerCaseUrl = url?.ToLower();
            var unamePass = _keychainService.GetUsernamePasswordFromKeychain();
            if (!lowerCaseUrl.IsNullOrEmpty() && lowerCaseUrl.Contains("/braritra/signin") && !lowerCaseUrl.Contains("?app=newin") && LocalUsername != (unamePass?.Item1 ?? "NotAvailable"))
            {
                url += "?app=newin";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Comparing with true turns a null URL into false instead of a null result.
        /// </summary>
        public bool IsPaymentPage(string url)
        {
            return url?.ToLower()?.Contains("/myaccount/payment/") == true;
        }

        public bool IsThreeStep(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return false;

            if (url.Contains("Next3step", StringComparison.OrdinalIgnoreCase))
            {
                MessageHub.Current.PublishAsync(new LaunchExternalUrlMessage(this, url));
                return true;
            }

            return false;
        }

        /// <summary>
        /// This field is static, so the last fetched redirect data is shared by all instances. It
        /// is null when the request failed.
        /// </summary>
        public static AlmeTix.Shared.Services.Order.RedirectData redirectData;

        public static async Task CreateTransferData() =>
            redirectData = await BrariTraWebViewViewModel.TransferSessionRequest();

        /// <summary>
        /// Despite the async signature, this method blocks on Wait and never awaits. Any failure,
        /// including the AggregateException thrown by Wait, is swallowed, and null is returned.
        /// </summary>
        public static async Task<AlmeTix.Shared.Services.Order.RedirectData> TransferSessionRequest()
        {
            AlmeTix.Shared.Services.Order.RedirectData response = null;
            var orderService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IOrderService>();

            try
            {
                var t = Task.Run(() => orderService.TransferSessionToAccount());
                t.Wait();

                if (t != null && t.IsCompleted && !t.IsFaulted)
                {
                    response = t.Result;
                }
            }
            catch (Exception e)
            {
            }

            return response;
        }

        /// <summary>
        /// This method returns false for every URL, so no page is treated as the end of the
        /// workflow.
        /// </summary>
        public bool IsEndOfWorkflowPage(string url)
        {
            return false;
        }
    }
}
