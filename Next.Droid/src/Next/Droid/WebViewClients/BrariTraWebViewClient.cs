/*
 * Drives an embedded account website inside a WebView and connects its pages to native app
 * behaviour. OnPageStarted sets titles and cookies before a page loads. ShouldOverrideUrlLoading
 * decides, first match winning, whether a tapped URL is loaded, swallowed, or handed to native
 * code such as the dialler, an external viewer, a PDF download or closing the host. OnPageFinished
 * runs JavaScript probes through parentWebView, fills and submits the login form from keychain
 * credentials, updates the back button and persists cookies. The host must set ViewModel,
 * parentWebView, UpdateBtnState and PageLoad before pages load, because they are called without
 * null checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Webkit;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Next.Droid.Activities.Start;
using Next.Droid.Fragments.Web;
using Next.Droid.Helpers;
using Next.Droid.Platform.Enumerations;
using Next.Droid.Platform.Infrastructure;
using Next.Droid.Platform.Models;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Models;
using TelmeZo.Services.Interfaces;
using TelmeZo.ViewModels.Braritra;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.WebViewClients
{
    public class BrariTraWebViewClient : WebViewClient
    {
        /// <summary>
        /// UpdateCallback runs after a requested history clear. UpdateParent receives the
        /// back-button state chosen when a page finishes. PageLoading and PageFinished mark when
        /// loading starts and when it may be shown as done. ShouldClose asks the host to close.
        /// </summary>
        public delegate void UpdateCallback();
        public delegate void UpdateParent(BackButtonState backButtonState);
        public delegate void PageLoading();
        public delegate void PageFinished();
        public delegate void ShouldClose();

        /// <summary>
        /// Set when the rate-app message is published, so one client instance publishes it at most
        /// once.
        /// </summary>
        private bool hasPromptedForReview;
        /// <summary>
        /// Both services are resolved when the client is constructed; GetRequiredService throws if
        /// either is not registered.
        /// </summary>
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IContingencyModeProvider _contingencyModeProvider = Ioc.Default.GetRequiredService<IContingencyModeProvider>();

        // Login checking
        public bool CheckLogin = true;

        // target links
        public string TargetUrl;

        //Last order reference
        private string lastOrderReference;

        // Transfer API page that has already been reloaded once
        private string reloadedTransferUrl;
        public UpdateCallback UpdateCB { get; set; }
        public UpdateParent UpdateBtnState { get; set; }
        public PageLoading PageLoad { get; set; }
        public PageFinished PageFinish { get; set; }
        public ShouldClose CloseParent { get; set; }
        /// <summary>
        /// Toggled by "adobe" URLs, so successive taps alternate between opening externally and
        /// loading in the WebView.
        /// </summary>
        public bool ReaderCalled { get; set; }
        /// <summary>
        /// Read only by the check that resets WorkFlowComplete in OnPageFinished.
        /// </summary>
        public bool LoginCalled { get; set; }
        /// <summary>
        /// Target of every JavaScript probe and form fill, so it must be set before any page
        /// finishes.
        /// </summary>
        public WebView parentWebView { get; set; }
        public AndroidX.Fragment.App.Fragment ParentFragment { get; set; }
        /// <summary>
        /// Sticky: set by a URL containing "complete" and kept until the reset rule in
        /// OnPageFinished clears it.
        /// </summary>
        public bool WorkFlowComplete { get; set; }
        public StartPhoneActivity ParentAc { get; set; }
        /// <summary>
        /// One-shot request: the next finished page clears history, resets this flag and invokes
        /// UpdateCB.
        /// </summary>
        public bool ClearHistory { get; set; }
        public bool ClosePrt { get; set; }
        public bool PassThroughMyAccount { get; set; }
        public BrariTraWebViewViewModel ViewModel;
        /// <summary>
        /// One-shot: consumed by the first qualifying login page, so the form is filled at most
        /// once per arming.
        /// </summary>
        public bool ShouldAutoLogin;
        /// <summary>
        /// Armed when auto-login fires and never cleared in this class, so every later finished
        /// page is checked for the login alert.
        /// </summary>
        public bool ShouldCheckForIncorrectLoginDetails;

        /// <summary>
        /// Runs its steps in a fixed order: transfer reload, JavaScript probes, auto-login,
        /// fragment parsing, history and close handling, workflow flags, cookie persistence,
        /// back-button state, post-login action, spinner, and the pending target load. Probes only
        /// queue scripts; their callbacks run later, after this method has moved on.
        /// </summary>
        public async override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            // Pages under this path are reloaded once through the WebView and nothing else in this
            // handler runs for them. The reload starts a new page cycle, so this method is entered
            // again for the same URL, and that finish is not reloaded.
            if (url.ToLower().Contains("secure/accounts/transfer/api"))
            {
                if (url == reloadedTransferUrl)
                {
                    reloadedTransferUrl = null;
                    return;
                }

                // Example: the first finish of X stores X and reloads. The second finish matches
                // X, resets the field to null and returns. A later visit to X is reloaded again.
                reloadedTransferUrl = url;
                view.LoadUrl(url);
                return;
            }

            // Queued first so that a server error page can force the outage state early.
            CheckForPageException();

            // Inject Seccii steps with title for first step
            if (ViewModel.IsSecciPage(url))
            {
                SetSecciStepsTitle();
            }

            // Auto Login
            if (ShouldCheckForIncorrectLoginDetails)
            {
                CheckForIncorrectLoginDetails();
            }

            // The flag is cleared before filling the form, so the login page finishing again after
            // a failed submit is not filled a second time.
            if (ClientSession.Current.PinAuthenticated && ShouldAutoLogin && ViewModel.IsLoginPage(url))
            {
                ShouldAutoLogin = false;

                // the next page should display error if the username/password was incorrect
                ShouldCheckForIncorrectLoginDetails = true;
                AutoLogin();
            }

            CheckForIDIQPage();

            var uri = Android.Net.Uri.Parse(url);
            // The lowercased, trimmed copy used for every substring test below; a null url gives
            // an empty string.
            string u = url?.Trim().ToLower() ?? string.Empty;
            if (u.Contains("#"))
            {
                var query1 = uri?.Fragment;
                try
                {
                    // Splits the fragment into pairs on "&" and keeps only pairs that contain "=".
                    // The key is the text before the first "=" and the value is everything after
                    // it. Example: "or=12&os=a=b" gives or="12" and os="a=b". A null fragment or a
                    // repeated key throws, and the catch below absorbs it.
                    var queryArgs = query1.Split("&".ToCharArray()).Where(i => i.Contains("=")).ToDictionary(s => s.Split("=".ToCharArray()).First(), s => s.Split("=".ToCharArray(), 2).Last());
                    if (queryArgs.ContainsKey("or") && queryArgs.ContainsKey("os"))
                    {
                        var orderReference = queryArgs["or"];
                        var orderToken = queryArgs["os"];
                    }
                }
                catch (Exception e)
                {
                }
            }

            // History is cleared before closing, so the host never returns into these pages. The
            // rest of this method still runs.
            if (ClosePrt && CloseParent != null)
            {
                view.ClearHistory();
                CloseParent();
            }

            if (ClearHistory)
            {
                ClearHistory = false;
                view.ClearHistory();
                UpdateCB?.Invoke();
            }

            // Example: ".../checkout/complete" sets the flag. A later ".../myaccount" page clears
            // it through the "account" rule. A URL containing both "complete" and "account" sets
            // and clears it in the same pass, so it never triggers the review prompt.
            WorkFlowComplete = WorkFlowComplete || u.Contains("complete");
            if ((u.Contains("myaccount") && LoginCalled) || (u.Contains("login") && !LoginCalled) ||
                (u.Contains("account") && WorkFlowComplete))
            {
                WorkFlowComplete = false;
            }

            if (u.Contains("/logout"))
            {
                // The sign-out task is started but not awaited, so history is cleared and back is
                // triggered before it finishes.
                ClientSession.Current?.keychainService?.HardSignOut().ConfigureAwait(false);
                view.ClearHistory();
                ParentAc?.OnBackPressed();
            }

            // Publishes at most once, and only when the workflow is complete and the host is not
            // being closed.
            if (WorkFlowComplete && !ClosePrt && !hasPromptedForReview)
            {
                hasPromptedForReview = true;
                var message = new RateAppMessage();
                message.IsInitiatedByUser = false;
                // Not awaited; publishing continues while this handler carries on.
                MessageHub.Current.PublishAsync(message);
            }

            // Expired cookies are dropped and the cache is cleared on every finished page,
            // including files on disk. Cookies are then written to storage: Flush on Lollipop (API
            // 21) and later, CookieSyncManager before that.
            CookieManager.Instance.RemoveExpiredCookie();
            view.ClearCache(true);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                CookieManager.Instance.Flush();
            }
            else
            {
                #pragma warning disable CS0618 // Type or member is obsolete
                CookieSyncManager.Instance.Sync();
                #pragma warning restore CS0618 // Type or member is obsolete
            }

            // Hide top bar buttons if failed
            if (ViewModel.IsFailedPage(u))
            {
                // The title depends only on whether the failed URL contains "error".
                var failedTitle = u.Contains("error") ? "Credit Account" : "Service Unavailable";
                (ParentFragment as BrariTraWebFragment)?.SetTitleText(failedTitle);
                (ParentFragment as BrariTraWebFragment)?.HideRightButton();
                // On a failed page, history is cleared and the back button hidden, so the user can
                // only leave by other controls.
                UpdateBtnState(BackButtonState.Hidden);
                view.ClearHistory();
            }
            else if (view.CanGoBack())
            {
                UpdateBtnState(BackButtonState.Back);
            }
            else
            {
                UpdateBtnState(BackButtonState.Close);
            }

            if (u.Contains("Error"))
            {
                WorkFlowComplete = true;
            }

            // Requires TargetUrl to be null. The post-login page that triggers a pending target
            // load therefore does not run the post-login action, because the target is only
            // cleared further down.
            if (ViewModel.IsPostLoginPage(u, true) && CheckLogin && !ViewModel.IsFailed && !ViewModel.pinEnabled && TargetUrl == null)
            {
                ViewModel.IsPostLoginAction();
            }

            // While a target is pending, PageFinish is held back unless the view model allows it.
            // This keeps the loading state shown through the redirect to the target.
            if (string.IsNullOrEmpty(TargetUrl) || ViewModel.ShouldHideLoadingSpinner(u))
            {
                PageFinish?.Invoke();
            }

            // The pending target is loaded once from the first post-login page and then cleared,
            // so later post-login pages load normally.
            if (ViewModel.IsPostLoginPage(u, true) && !string.IsNullOrEmpty(TargetUrl))
            {
                view.LoadUrl(TargetUrl);
                TargetUrl = null;
            }

            // Hidden spacer if in header
            RemoveAnyMSiteHeaders();
        }

        /// <summary>
        /// Queues a script for each of the first two inputs whose id starts with the given prefix.
        /// Each callback builds a text line from the returned value.
        /// </summary>
        private void getQuestions()
        {
            int i = 0;
            while (i < 2)
            {
                var returnquestions = "document.querySelectorAll('input[id^=\"ExperianQuestions\"]')[" + i + "].value";
                parentWebView.EvaluateJavascript(returnquestions, new ValueCallback(val =>
                {
                    string questionSet = string.Empty;
                    if (!string.IsNullOrEmpty(val))
                    {
                        questionSet +=
                            $"Question No: {(i + 1)}, Answer Column: {val}\n ";
                    }
                    if (!string.IsNullOrEmpty(questionSet))
                    {
                    }
                    else
                    {
                    }
                }));

                i = i + 1;
            }
        }

        /// <summary>
        /// Reads the first title element. A fixed suffix is removed before lowercasing, so that
        /// removal is case-sensitive. A title containing "identity check" either shows the welcome
        /// flow for a new user journey or, through ParentAc, turns the right button into Close,
        /// hides Back and clears history. If ParentAc is null, nothing changes.
        /// </summary>
        private void CheckForIDIQPage()
        {
            // Check for ID&V page
            parentWebView.EvaluateJavascript("document.getElementsByTagName('title')[0].innerText",
                new ValueCallback(val =>
                {
                    if (!string.IsNullOrEmpty(val))
                    {
                        val = val.Replace(" next directory online", "").Trim().ToLower();
                        if (val.Contains("identity check"))
                        {
                            if (ClientSession.Current.NewUserJourney)
                            {
                                ViewModel.ShowWelcomeToBrariTra();
                                return;
                            }

                            ParentAc?.RunOnUiThread(() =>
                            {
                                (ParentFragment as BrariTraWebFragment)?.SetRightButtonAsCloseButton();
                                (ParentFragment as BrariTraWebFragment)?.UpdateBack(BackButtonState.Hidden);
                                parentWebView?.ClearHistory();
                            });
                        }
                    }
                }));
        }

        void RemoveAnyMSiteHeaders()
        {
            // No callback is passed, so the script's result and any error from a missing element
            // are ignored.
            parentWebView.EvaluateJavascript("document.getElementById('nav-headers-spacer').hidden = true", null);
        }

        /// <summary>
        /// Default cookies are added for the raw URL before it is lowercased; every check after
        /// that uses the lowercased form. PageLoad fires before the base call.
        /// </summary>
        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            CookieManagerExtensions.AddDefaultCookies(CookieManager.Instance, url);
            url = url.ToLower();

            // Hide Top bar nav buttons on load
            if (url.Contains("/credit"))
            {
                // The credit and order-tracking pages also clear history and show Close, so they
                // act as the root of the stack.
                SetFragmentTitle("Next Credit");
                ClearWebViewHistory(view);
            }
            else if (url.Contains("/ordertracking"))
            {
                SetFragmentTitle("Order Tracking");
                ClearWebViewHistory(view);
            }
            else if (url.Contains("/register"))
            {
                SetFragmentTitle("Register");
            }

            // Name login page
            if (ViewModel.IsLoginPage(url))
            {
                (ParentFragment as BaseWebFragment)?.SetPageTitleText("Sign In");
            }

            // Cookies are pushed again before the account pages request anything further. The
            // returned task is not awaited.
            if (ViewModel.IsPostLoginPage(url, true))
            {
                SetFragmentTitle("My Account");
                (ParentFragment as BrariTraWebFragment)?.HideRightButton();

                // manually send cookies before requesting any new urls.
                ClientSession.Current?.UpdateApplicationCookies();
            }

            if (ViewModel.IsFailedPage(url))
            {
                (ParentFragment as BrariTraWebFragment)?.HideRightButton();
            }

            PageLoad?.Invoke();
            base.OnPageStarted(view, url, favicon);
        }

        /// <summary>
        /// Returning true keeps the WebView from loading the URL, and false lets it load. Checks
        /// run top to bottom, and the first branch that returns decides.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // A pending "/credit" target replaces any link the user taps. It is loaded once and
            // then cleared, and the tapped URL is not loaded.
            if (TargetUrl?.ToLower().EndsWith("/credit") ?? false)
            {
                view.LoadUrl(TargetUrl);
                TargetUrl = null;
                return true;
            }

            // Credentials are read from the form before navigation leaves it. The logged-in flags
            // are set only after the cookie update task completes. This branch does not return, so
            // the URL still goes through the checks below.
            if (ViewModel.IsShouldCaptureUserPassPage(url))
            {
                PageLoad();

                StoreUsername(view);
                StorePassword(view);
                ClientSession.Current.UpdateApplicationCookies().ContinueWith(t =>
                {
                    ClientSession.Current.IsLoggedIn = true;
                    ClientSession.BranchLoggedInState = true;
                });
                ClientSession.Current.CookieUrl = url;
            }

            if (ViewModel.IsLoginPage(url))
            {
                (ParentFragment as BrariTraWebFragment)?.SetTitleText("My Account");
            }

            // Three-step URLs are swallowed and never loaded.
            if (ViewModel.IsThreeStep(url))
            {
                return true;
            }

            // POST action logic to handle workflow process and confirmation
            if (ViewModel.IsEndOfWorkflowPage(url))
            {
                // Reaching the end-of-workflow URL closes the host instead of loading the
                // confirmation.
                CloseParent?.Invoke();
                return true;
            }

            CookieManager.Instance?.GetCookie(url);

            string stringchecker = url?.Trim().ToLower() ?? string.Empty;
            ViewModel.IsLoginMatched(url);
            ViewModel.IsRegisterPage(url);

            // Nav to page
            if (ViewModel.CheckIsShoppingPageOrCreditLink(url))
            {
                if (url.ToLower().Contains("/braritra/shopnext") || url.ToLower().Contains("/braritra/braritrahome"))
                {
                    ParentAc?.SupportFragmentManager.PopBackStackImmediate();
                }

                return true;
            }

            if (ViewModel.IsHelpPage(stringchecker))
            {
                (ParentFragment as BrariTraWebFragment)?.HideRightButton();
                return true;
            }

            // Returns true and loads nothing in this WebView.
            if (ViewModel.ShouldLaunchExternal(stringchecker))
            {
                return true;
            }

            else if (stringchecker.Contains("adobe"))
            {
                // Example: the first tap opens an ActionView intent and blocks loading, which sets
                // the flag. The next tap stops loading, clears the flag and lets the WebView load.
                // A third tap opens externally again.
                if (!ReaderCalled)
                {
                    ReaderCalled = true;
                    var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                    view.Context.StartActivity(intent);
                    return true;
                }

                view.StopLoading();
                ReaderCalled = false;
                return false;
            }
            else if (stringchecker.Contains("tel:"))
            {
                // The dialler opens only when the telephony service is available; the tel link is
                // swallowed either way. ParentAc must be set here. The lowercased URL string is
                // used as the dial URI.
                if (ParentAc.GetSystemService(Context.TelephonyService) is TelephonyManager)
                {
                    var intCI = new Intent(Intent.ActionDial);
                    intCI.SetData(Android.Net.Uri.Parse(stringchecker));
                    view.Context.StartActivity(intCI);
                }

                return true;
            }

            // Statement and document URLs are downloaded as PDFs instead of being shown.
            if (stringchecker.Contains("viewstatement") || stringchecker.Contains("getlegaldocument") || stringchecker.Contains("viewdocument"))
            {
                DownloadStatement(url);
                return true;
            }

            // Only URLs the WebView will load itself reach this point. PageLoad is invoked without
            // a null check.
            PageLoad.Invoke();
            return false;
        }

        /// <summary>
        /// Sets the file path for the broadcast receiver before the permission check, so both the
        /// immediate and the deferred download share it. The write permission is checked only below
        /// API 33. If it is denied, the request is parked and permission is requested; otherwise
        /// the download is enqueued at once.
        /// </summary>
        private void DownloadStatement(string url)
        {
            var filename = GetFilenameFromUrl(url);
            var downloadRequest = CreateDownloadRequest(url, filename);

            // set file path for the broadcast receiver (to launch intent)
            AppBroadcastReceiver.StatementFilePath = Android.OS.Environment
                .GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path
                + Java.IO.File.Separator + filename;

            // check for permissions before attempting to download
            if ((int)Build.VERSION.SdkInt < 33 && ContextCompat.CheckSelfPermission(ParentAc, Android.Manifest.Permission.WriteExternalStorage) == Permission.Denied)
            {
                RequestPermissionsAndDownloadIfAllowed(filename, downloadRequest);
                return;
            }

            // permissions are inplace, continue to perform download
            var downloadManager = (DownloadManager)ParentAc.GetSystemService(Context.DownloadService);
            downloadManager.Enqueue(downloadRequest);
        }

        /// <summary>
        /// The activity keeps the pending request; its permission-result handling must use request
        /// code 122 to find it.
        /// </summary>
        private void RequestPermissionsAndDownloadIfAllowed(string filename, DownloadManager.Request downloadRequest)
        {
            // request permissions, handle the rest OnRequestPermissionsResult
            if (ParentAc != null)
                ParentAc.PendingWebViewRequest = downloadRequest;
            ActivityCompat.RequestPermissions(ParentAc, new string[] { Android.Manifest.Permission.WriteExternalStorage }, 122);
        }

        /// <summary>
        /// Any URL containing "viewdocument" gets a fixed name. Otherwise the text after the last
        /// "/" is used plus ".pdf". Example: ".../viewstatement/123" gives "123.pdf". Any query
        /// string stays in the name: ".../getlegaldocument?id=7" gives "getlegaldocument?id=7.pdf".
        /// </summary>
        private static string GetFilenameFromUrl(string url) =>
            url.Contains("viewdocument") ? "SECCIagreement.pdf" : url.Split('/').LastOrDefault() + ".pdf";

        private static DownloadManager.Request CreateDownloadRequest(string url, string filename)
        {
            DownloadManager.Request request = new DownloadManager.Request(Android.Net.Uri.Parse(url));
            // Copies the WebView's cookies for the URL, so the download manager's request carries
            // the same session.
            request.AddRequestHeader("Cookie", CookieManager.Instance.GetCookie(url)); // pass in existing cookies
            request.AllowScanningByMediaScanner();
            request.SetMimeType("application/pdf");
            request.SetAllowedNetworkTypes(DownloadNetwork.Wifi | DownloadNetwork.Mobile);
            request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
            request.SetTitle(filename);
            // Saves to the public Downloads folder under the same name that DownloadStatement put
            // into StatementFilePath.
            request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, filename);
            return request;
        }

        /// <summary>
        /// Does nothing if a username is already held. With the feature flag on, it reads
        /// "username" and falls back to the other ids only when that is empty. The callback checks
        /// again because another callback may have filled the username meanwhile.
        /// </summary>
        public void GetUsername()
        {
            // Get account number from the field in form
            if (string.IsNullOrEmpty(ViewModel.LocalUsername))
            {
                // check whether we're using Auth0
                if (_featureService.IsFeatureActive("Auth0"))
                {
                    GetFieldValue("username", new ValueCallback(val =>
                    {
                        if (string.IsNullOrEmpty(ViewModel.LocalUsername))
                        {
                            if (!string.IsNullOrEmpty(val))
                            {
                                ViewModel.LocalUsername = val;
                                return;
                            }

                            GetNextUsername();
                        }
                    }));
                    return;
                }

                GetNextUsername();
            }
        }

        /// <summary>
        /// Queues two independent reads. If both fields hold values, whichever callback runs last
        /// decides the username.
        /// </summary>
        private void GetNextUsername()
        {
            GetFieldValue("EmailOrAccountNumber", new ValueCallback(val =>
            {
                if (!string.IsNullOrEmpty(val))
                {
                    ViewModel.LocalUsername = val;
                }
            }));
            GetFieldValue("Email", new ValueCallback(val =>
            {
                if (!string.IsNullOrEmpty(val))
                {
                    ViewModel.LocalUsername = val;
                }
            }));
        }

        /// <summary>
        /// continueWithAction runs only when this call captures the password. If one is already
        /// held, or the field is empty, the action is never invoked.
        /// </summary>
        public void GetPassword(Action continueWithAction = null)
        {
            // Get password from the field in form
            if (string.IsNullOrEmpty(ViewModel.LocalPassword))
            {
                GetFieldValue("Password", new ValueCallback(val =>
                {
                    if (!string.IsNullOrEmpty(val) && string.IsNullOrEmpty(ViewModel.LocalPassword))
                    {
                        ViewModel.LocalPassword = val;
                        continueWithAction?.Invoke();
                    }
                }));
            }
        }

        /// <summary>
        /// formId is inserted between double quotes as it is, so it must be a plain id without
        /// quotes. The callback receives the script's result.
        /// </summary>
        public void GetFieldValue(string formId, IValueCallback callback)
        {
            parentWebView.EvaluateJavascript(
                "document.getElementById(\"" + formId + "\").value", callback);
        }

        /// <summary>
        /// Any non-empty text from the first element carrying both error classes forces the
        /// full-outage contingency state.
        /// </summary>
        private void CheckForPageException()
        {
            parentWebView.EvaluateJavascript("document.getElementsByClassName('Error Error500')[0].innerText", new ValueCallback(val =>
            {
                if (!string.IsNullOrEmpty(val))
                {
                    _contingencyModeProvider.ForceState(ContingencyState.FullOutage);
                }
            }));
        }

        /// <summary>
        /// With the flag on, it fills "username" first. A non-empty result from that assignment is
        /// taken to mean the field exists, so the password is filled and the form submitted.
        /// Otherwise it falls back to the other form's ids. With the flag off, it goes straight to
        /// the fallback.
        /// </summary>
        private void AutoLogin()
        {
            if (_featureService.IsFeatureActive("Auth0"))
            {
                SetFieldValue("username", ViewModel.keychainUsername, new ValueCallback(usr =>
                {
                    if (!string.IsNullOrEmpty(usr))
                    {
                        SetFieldValue("password", ViewModel.keychainPassword, new ValueCallback(pass =>
                        {
                            SubmitForm();
                        }));
                        return;
                    }

                    // fall back to Next login
                    SetNextLogin();
                }));
                return;
            }

            SetNextLogin();
        }

        /// <summary>
        /// Each assignment is queued from the previous one's callback, so the three fields are set
        /// in order before submitting. The results are not checked.
        /// </summary>
        private void SetNextLogin()
        {
            // Set account number in form
            SetFieldValue("EmailOrAccountNumber", ViewModel.keychainUsername, new ValueCallback(val =>
            {
                SetFieldValue("Email", ViewModel.keychainUsername, new ValueCallback(res =>
                {
                    SetFieldValue("Password", ViewModel.keychainPassword, new ValueCallback(resResponse =>
                    {
                        SubmitForm();
                    }));
                }));
            }));
        }

        /// <summary>
        /// With the flag on, it submits the first form and treats a non-null result as success. A
        /// null result falls back to submitting the named login form.
        /// </summary>
        private void SubmitForm()
        {
            if (_featureService.IsFeatureActive("Auth0"))
            {
                parentWebView.EvaluateJavascript("document.forms[0].submit();", new ValueCallback(val =>
                {
                    if (val != null)
                    {
                        ViewModel.JustLoggedIn = true;
                        return;
                    }

                    SubmitNextLogin();
                }));
                return;
            }

            SubmitNextLogin();
        }

        private void SubmitNextLogin()
        {
            parentWebView.EvaluateJavascript("document.userlogin.submit();", new ValueCallback(val =>
            {
                ViewModel.JustLoggedIn = true;
            }));
        }

        /// <summary>
        /// SerializeObject turns the value into a quoted, escaped JavaScript string literal, so
        /// quotes cannot break the script. Example: a"b becomes "a\"b". Null becomes "".
        /// </summary>
        private void SetFieldValue(string formId, string newValue, IValueCallback callback)
        {
            parentWebView.EvaluateJavascript(
                "document.getElementById(\"" + formId + "\").value = " + JsonConvert.SerializeObject(newValue ?? string.Empty), callback);
        }

        /// <summary>
        /// Matches only the first alert body and only the exact text "Incorrect details". The
        /// dialog cannot be cancelled, so OK is the only way forward.
        /// </summary>
        private void CheckForIncorrectLoginDetails()
        {
            parentWebView.EvaluateJavascript("document.getElementsByClassName('nx-alertbody')[0].innerText", new ValueCallback(val =>
            {
                if (!string.IsNullOrEmpty(val) && val.Contains("Incorrect details"))
                {
                    var builder = new AlertDialog.Builder(ParentAc);
                    builder.SetPositiveButton(Resource.String.ok, (sender, e) =>
                    {
                        // Confirming the dialog removes the Braritra screens and signs out fully,
                        // so the user is taken back to create a new PIN.
                        ParentAc?.PopBraritraFragments();
                        ClientSession.Current.keychainService.HardSignOut(true).ConfigureAwait(false);
                    });
                    builder.SetTitle("PIN Expired");
                    builder.SetMessage("Your PIN is no longer valid. Please select OK to create a new PIN.");
                    builder.SetCancelable(false);
                    builder.Show();
                }
            }));
        }

        /// <summary>
        /// The right button shows the first step element's text as returned by EvaluateJavascript,
        /// and the title is fixed.
        /// </summary>
        private void SetSecciStepsTitle()
        {
            parentWebView.EvaluateJavascript("document.getElementsByClassName('agreementstep')[0].innerText", new ValueCallback(val =>
            {
                (ParentFragment as BrariTraWebFragment)?.SetTitleText("Credit Application");
                (ParentFragment as BrariTraWebFragment)?.SetRightButtonText(val);
            }));
        }

        /// <summary>
        /// Like GetUsername, but each captured value also triggers a keychain save attempt. In the
        /// flag path, the callback does not check again whether a username was set meanwhile.
        /// </summary>
        public void StoreUsername(WebView webView)
        {
            if (string.IsNullOrEmpty(ViewModel.LocalUsername))
            {
                // check whether we're using Auth0
                if (_featureService.IsFeatureActive("Auth0"))
                {
                    GetFieldValue("username", new ValueCallback(val =>
                    {
                        if (!string.IsNullOrEmpty(val))
                        {
                            ViewModel.LocalUsername = val;
                            StoreUserNamePasswordInKeychain();
                            return;
                        }

                        if (string.IsNullOrEmpty(val))
                        {
                            StoreNextUsername();
                        }
                    }));
                    return;
                }

                StoreNextUsername();
            }
        }

        /// <summary>
        /// The "Email" value applies only if the username is still empty when its callback runs, so
        /// "EmailOrAccountNumber" takes precedence when its callback runs first.
        /// </summary>
        private void StoreNextUsername()
        {
            GetFieldValue("EmailOrAccountNumber", new ValueCallback(val =>
            {
                if (!string.IsNullOrEmpty(val))
                {
                    ViewModel.LocalUsername = val;
                    StoreUserNamePasswordInKeychain();
                }
            }));
            GetFieldValue("Email", new ValueCallback(val =>
            {
                if (string.IsNullOrEmpty(ViewModel.LocalUsername) && !string.IsNullOrEmpty(val))
                {
                    ViewModel.LocalUsername = val;
                    StoreUserNamePasswordInKeychain();
                }
            }));
        }

        /// <summary>
        /// webView is not used; the read goes through parentWebView. The save and
        /// continueWithAction run only when this call captures the password.
        /// </summary>
        public void StorePassword(WebView webView, Action continueWithAction = null)
        {
            // Get password from the field in form and save it to the keychain
            if (string.IsNullOrEmpty(ViewModel.LocalPassword))
            {
                GetFieldValue("Password", new ValueCallback(val =>
                {
                    if (!string.IsNullOrEmpty(val) && string.IsNullOrEmpty(ViewModel.LocalPassword))
                    {
                        ViewModel.LocalPassword = val;
                        StoreUserNamePasswordInKeychain();
                        continueWithAction?.Invoke();
                    }
                }));
            }
        }

        /// <summary>
        /// Username and password arrive in separate callbacks. Whichever completes second finds
        /// both set and performs the single save.
        /// </summary>
        void StoreUserNamePasswordInKeychain()
        {
            if (!string.IsNullOrEmpty(ViewModel?.LocalUsername) && !string.IsNullOrEmpty(ViewModel?.LocalPassword))
            {
                Ioc.Default.GetRequiredService<IKeychainService>().SaveToKeychain(ViewModel.LocalUsername, ViewModel.LocalPassword);
            }
        }

        /// <summary>
        /// Also sets Back to Close, so the page becomes the root of the visible stack.
        /// </summary>
        private void ClearWebViewHistory(WebView view)
        {
            view.ClearHistory();
            (ParentFragment as BrariTraWebFragment)?.UpdateBack(BackButtonState.Close);

            // The title bar button is to be hidden only if the webview url contains the strings that
            // represent pages that are expected to be results of task workflows (rather than simple
            // pages that the user has navigated to by default from the braritra/braritrahome page).
            (ParentFragment as BrariTraWebFragment)?.HideRightButton();
        }

        /// <summary>
        /// Skipped while a target URL is pending, so pages passed through on the way to the target
        /// do not change the title.
        /// </summary>
        private void SetFragmentTitle(string title)
        {
            if (string.IsNullOrEmpty(TargetUrl))
            {
                (ParentFragment as BaseWebFragment)?.SetPageTitleText(title);
            }
        }
    }
}
