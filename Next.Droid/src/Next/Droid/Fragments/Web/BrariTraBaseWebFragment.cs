/*
 * Hosts a WebView in a fragment with a header bar, a back/close image button, a right-hand toolbar
 * text button, a loading spinner and pull-to-refresh, and ties them to a BrariTraWebViewClient
 * built in configureWebView. OnCreateView inflates and wires the layout once, caching it in
 * ContainerView, then loads url with Headers if one was set. The web view client drives the UI
 * back through its PageLoad, PageFinish, UpdateBtnState and CloseParent callbacks. OnPause
 * detaches click, refresh and layout handlers and OnResume reattaches them. Outside phone mode, a
 * global-layout handler pads the web view container by however much the visible window frame has
 * shrunk, so content stays above the soft keyboard.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using TelmeZo.ViewModels;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using Next.Droid.Platform.Controls;
using Next.Droid.Fragments;
using Next.Droid.Helpers;
using Next.Droid.Platform.Enumerations;
using Next.Droid.WebViewClients;
using AlmeTix.Android.Providers;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using TelmeZo.Services.Interfaces;
using AlmeTix.Shared.Providers.Interfaces;
using TelmeZo.ViewModels.Braritra;


namespace Next.Droid.Fragments.Web
{
    public class BrariTraBaseWebFragment : Fragment, IWebView, ViewTreeObserver.IOnScrollChangedListener,
        View.IOnClickListener
    {
        /// <summary>
        /// Static, so every instance shares it; BrariTraWebFragment.OnStart sets it to the host of
        /// the session redirect URI.
        /// </summary>
        public static string? baseUrl;
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
            private BrariTraWebViewViewModel viewModel;
        /// <summary>
        /// Must be set before OnCreateView, which copies it into SwipeRefresh.Enabled; OnPause and
        /// OnResume also check it before removing or adding the refresh handler.
        /// </summary>
        public bool CanSwipeToRefresh = false;
        public SwipeRefreshLayout SwipeRefresh;
        public BrariTraWebViewClient brariTraWebViewClient;
        private BrariTraLoadingSpinner loadingView;
        /// <summary>
        /// Loaded with Headers at the end of OnCreateView only when non-empty, and passed to the
        /// default cookie setup in configureWebView.
        /// </summary>
        protected string? url;
        /// <summary>
        /// Static and shared like baseUrl; BrariTraWebFragment builds relative target URLs from it.
        /// </summary>
        public static string? scheme;
        private Android.Widget.ImageButton CloseImageButton;
        private readonly Action? closeAction;
        /// <summary>
        /// Set by OnPause so the next OnResume reloads the page; the first OnResume after creation
        /// finds it false and does not reload.
        /// </summary>
        private bool paused = false;
        public TextView PageTitleTextView;
        public WebView WebView;
        protected IDictionary<string, string> Headers;
        public string TitleText;
        /// <summary>
        /// Copied into the web view client in configureWebView, so a change made after OnCreateView
        /// does not reach the client.
        /// </summary>
        public bool ShouldAutoLogin = false;
        public bool IsSecciActive { get; set; } = false;

        /// <summary>
        /// Lazily constructed through Ioc on first read; configureWebView hands this same instance
        /// to the web view client.
        /// </summary>
        public BrariTraWebViewViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = Ioc.Default.Construct<BrariTraWebViewViewModel>();
                }

                return viewModel;
            }
            set
            {
            }
        }
        public int AnimationResourceEnter { get; set; }
        public int AnimationResourceExit { get; set; }
        public int AnimationResourcePopEnter { get; set; }
        public int AnimationResourcePopExit { get; set; }
        public View ContainerView { get; set; }
        public RelativeLayout HeaderNavBar { get; set; }
        public int OriginalFrameDimensionsBottom { get; set; }
        public ViewGroup.LayoutParams OriginalLayoutParams { get; set; }
        public int HeightOffset { get; set; }
        public bool KeyboardShown { get; set; }
        public RelativeLayout WebViewContainer { get; set; }
        public TextView RightToolBarTextView { get; set; }
        public StartBaseActivity ParentAc { get; set; }

        public string Title() => this.TitleText;
        public delegate void CloseFunction();
        public CloseFunction CloseCallback { get; set; }
        public bool IsFullScreen { get; set; }
        /// <summary>
        /// Like ShouldAutoLogin, copied into the client once, when configureWebView runs.
        /// </summary>
        public bool CheckLogin = true;

        public BrariTraBaseWebFragment() { }

        public BrariTraBaseWebFragment(IntPtr intPtr, Android.Runtime.JniHandleOwnership jni) : base(intPtr, jni) { }

        public BrariTraBaseWebFragment(Action closeAction):this() {
            this.closeAction = closeAction;
        }


        /// <summary>
        /// Builds the view only when ContainerView is null; later calls return the cached view
        /// without re-inflating, reconfiguring or reloading.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            if (ContainerView == null)
            {
                ContainerView = inflater.Inflate(Resource.Layout.web_fragment, container, false);
                HeaderNavBar = ContainerView!.FindViewById<RelativeLayout>(Resource.Id.headerView);

                // Null when the host activity is not a StartBaseActivity; most later uses guard it
                // with ?. so UI updates are silently skipped.
                ParentAc = Activity as StartBaseActivity;
                WebView = ContainerView!.FindViewById<WebView>(Resource.Id.webfragment_webview)!;
                loadingView = ContainerView!.FindViewById<BrariTraLoadingSpinner>(Resource.Id.braritraLoadingSpinner);
                HeightOffset = 0;
                // Records the bottom of the visible window frame at creation;
                // TreeObserver_GlobalLayout measures keyboard height against this baseline.
                var r = new Rect();
                ContainerView!.GetWindowVisibleDisplayFrame(r);
                OriginalFrameDimensionsBottom = r.Bottom;
                if (DeviceDetail.Current.Client.AppMode != AppMode.Phone)
                {
                    ContainerView!.ViewTreeObserver.GlobalLayout += TreeObserver_GlobalLayout;
                }

                OriginalLayoutParams = ContainerView.LayoutParameters;
                loadingView.Visibility = ViewStates.Gone;
                WebViewContainer = ContainerView!.FindViewById<RelativeLayout>(Resource.Id.webfragment_webviewContainer);
                PageTitleTextView = ContainerView!.FindViewById<TextView>(Resource.Id.headerTitleTextView);
                PageTitleTextView.Text = this.TitleText;
                PageTitleTextView.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
                CloseImageButton = ContainerView!.FindViewById<ImageButton>(Resource.Id.webfragment_exitButton);
                CloseImageButton.SetImageResource(Resource.Drawable.backarrow);
                // The button starts hidden and becomes visible only when the client reports a Back
                // or Close state through UpdateBack.
                CloseImageButton.Visibility = ViewStates.Gone;
                RightToolBarTextView = ContainerView!.FindViewById<TextView>(Resource.Id.webfragment_righttoolbartext);
                RightToolBarTextView.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
                SwipeRefresh = ContainerView!.FindViewById<SwipeRefreshLayout>(Resource.Id.braritra_swipeRefreshLayout);
                SwipeRefresh.Enabled = CanSwipeToRefresh;
                // Inside the tabbed activity the fragment's own header is hidden.
                if (ParentAc is StartTabbedActivity)
                {
                    HeaderNavBar.Visibility = ViewStates.Gone;
                }

                SwipeRefresh.Enabled = CanSwipeToRefresh;
                // The client, settings and cookies must be in place before the first LoadUrl, or
                // the first request would go out without them.
                configureWebView();
                if (!string.IsNullOrEmpty(url))
                {
                    WebView.LoadUrl(url, Headers);
                }
            }
            
            
            return ContainerView;
        }

        public override void OnPause()
        {
            paused = true;
            // The handler is removed here, and OnResume adds it back under the same condition.
            if (CloseImageButton != null && RightToolBarTextView != null)
            {
                 if (DeviceDetail.Current.Client.AppMode != AppMode.Phone)
                 {
                    ContainerView!.ViewTreeObserver.GlobalLayout -= TreeObserver_GlobalLayout;
                 }

                CloseImageButton.SetOnClickListener(null);
                RightToolBarTextView.SetOnClickListener(null);
            }

            if (CanSwipeToRefresh)
            {
                SwipeRefresh.Refresh -= SwipeRefreshCallback;
            }

            base.OnPause();
        }
        
        /// <summary>
        /// Needs OnCreateView to have run first, because it dereferences brariTraWebViewClient and
        /// both buttons. It reattaches the click listeners cleared in OnPause and resets the
        /// client's ReaderCalled flag.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            brariTraWebViewClient.ReaderCalled = false;
            RightToolBarTextView.SetOnClickListener(this);
            CloseImageButton.SetOnClickListener(this);
            if (DeviceDetail.Current.Client.AppMode != AppMode.Phone)
            {
                // Removing the handler before adding it keeps a single subscription, since
                // OnCreateView has already added one before the first resume.
                ContainerView!.ViewTreeObserver.GlobalLayout -= TreeObserver_GlobalLayout;
                ContainerView!.ViewTreeObserver.GlobalLayout += TreeObserver_GlobalLayout;
            }

            if (TitleText == "My Account")
            {
                _analyticsService.TrackScreenName("", "");
            }

            // Reloads only on a resume that follows a pause.
            if (paused)
            {
                paused = false;
                WebView.Reload();
            }


            if (CanSwipeToRefresh && WebView != null && SwipeRefresh != null)
            {
                SwipeRefresh.Refresh += SwipeRefreshCallback;
                // Registers this fragment's OnScrollChanged on the web view's tree observer.
                WebView!.ViewTreeObserver.AddOnScrollChangedListener(this);
            }
        }

        /// <summary>
        /// Runs when the right toolbar text is tapped. It clears web history, calls CloseCallback,
        /// then asks the parent activity to pop the BrariTra fragments.
        /// </summary>
        private void CloseButton_Click()
        {
            // clear the history as we don't want to return to braritra 
            WebView.ClearHistory();
            CloseCallback?.Invoke();
            ParentAc?.PopBraritraFragments();
        }

        /// <summary>
        /// Detaches child views and destroys the WebView, then refreshes the application cookies
        /// without rebuilding the shopping bag.
        /// </summary>
        public override void OnDestroy()
        {
            ((ViewGroup)WebView)?.RemoveAllViews();
            WebView?.Destroy();
            ClientSession.Current?.UpdateApplicationCookies(overrideRebuildShoppingBag: false);
            base.OnDestroy();
        }

        private void SwipeRefreshCallback(object sender, EventArgs e)
        {
            WebView.Reload();
        }

        /// <summary>
        /// Checks run in order, and the first match wins. A post-login page pops the fragments.
        /// With history, the step text "1/3" also pops; any other text shows the spinner and goes
        /// back one page. With no history, history is cleared and CloseCallback runs if one is set;
        /// otherwise nothing happens.
        /// </summary>
        private void BackBtn_Click()
        {

            if (ViewModel.IsPostLoginPage(WebView.Url, true))
            {
                ParentAc.PopBraritraFragments();
                return;
            }

            if (WebView.CanGoBack())
            {
                if (this.RightToolBarTextView.Text == "1/3")
                {
                    ParentAc.PopBraritraFragments();
                    return;
                }

                // Shows the spinner before navigating, since PageLoad only starts it when it is
                // not already visible.
                brariTraWebViewClient?.PageLoad();
                WebView.GoBack();
                return;
            }

            if (CloseCallback != null)
            {
                // clear the history as we don't want to return to braritra 
                WebView.ClearHistory();
                CloseCallback();
            }
        }

        /// <summary>
        /// Sets JavaScript, DOM storage and cache-first loading. It also tags the user agent with
        /// the device type, for example "&lt;existing agent&gt; DeviceType
        /// (Xamarin.Android.Tablet)" outside phone mode.
        /// </summary>
        private void configureWebView()
        {
            string device = DeviceDetail.Current.Client.AppMode == AppMode.Phone ? "Mobile" : "Tablet";
            WebView.Settings.UserAgentString = WebView.Settings.UserAgentString + " DeviceType (Xamarin.Android." + device + ")";

            WebView.Settings.JavaScriptEnabled = true;
            WebView.Settings.DomStorageEnabled = true;
            WebView.Settings.CacheMode = CacheModes.CacheElseNetwork;
            // The client calls back into this fragment through these delegates to show or hide the
            // spinner, stop the refresh indicator, change the back button and close the page.
            brariTraWebViewClient = new BrariTraWebViewClient
            {
                ShouldAutoLogin = ShouldAutoLogin,
                ParentFragment = this,
                PageLoad = () =>
                {
                    // Skips restarting the animation when the spinner is already showing, and
                    // hides the close button while loading.
                    if (loadingView.Visibility != ViewStates.Visible)
                    {
                        loadingView.Visibility = ViewStates.Visible;
                        CloseImageButton.Visibility = ViewStates.Gone;
                        loadingView.ForceAnimation();
                    }
                },
                CheckLogin = this.CheckLogin,
                PageFinish = () =>
                {
                    loadingView.Visibility = ViewStates.Gone;
                    loadingView.StopAnimation();
                    SwipeRefresh.Refreshing = false;
                },
                UpdateBtnState = UpdateBack,
                CloseParent = () =>
                {
                    // Simulates a tap, so OnClick routes it to BackBtn_Click; while paused the
                    // listener is cleared and the tap does nothing.
                    CloseImageButton.CallOnClick();
                },
                ParentAc = Activity as Activities.Start.StartPhoneActivity,
                parentWebView = WebView,
                ViewModel = ViewModel
            };
            WebView.SetWebViewClient(brariTraWebViewClient);
            CookieManager.Instance.SetAcceptCookie(true);
            CookieManagerExtensions.AddDefaultCookies(CookieManager.Instance, url);
        }

        public void NavigateBack()
        {
            BackBtn_Click();
        }

        /// <summary>
        /// True only when the WebView can go back and the client's workflow is not complete; any
        /// exception, such as before the view or client exists, yields false.
        /// </summary>
        public bool HasHistoricNav()
        {
            try
            {
                return WebView.CanGoBack() && !brariTraWebViewClient.WorkFlowComplete;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Example: if the baseline bottom was 1920 and the frame now ends at 1200, the container
        /// gets 720 bottom padding and KeyboardShown becomes true. When the frame grows back, the
        /// padding is reset once and the flag cleared.
        /// </summary>
        private void TreeObserver_GlobalLayout(object sender, EventArgs e)
        {
            Rect r = new Rect();
            ContainerView.GetWindowVisibleDisplayFrame(r);
            var off = OriginalFrameDimensionsBottom - r.Bottom;
            if (OriginalFrameDimensionsBottom > r.Bottom)
            {
                KeyboardShown = true;
                WebViewContainer.SetPadding(0, 0, 0, off);
                return;
            }

            if (KeyboardShown)
            {
                KeyboardShown = false;
                WebViewContainer.SetPadding(0, 0, 0, 0);
            }
        }

        public void OnScrollChanged()
        {
        }

        /// <summary>
        /// Marshals the change onto the UI thread through ParentAc, so nothing happens when
        /// ParentAc is null. Hidden uses Invisible, which keeps the button's layout space.
        /// </summary>
        public void UpdateBack(BackButtonState backButtonState)
        {
            ParentAc?.RunOnUiThread(() =>
            {
               

                switch (backButtonState)
                {
                    case BackButtonState.Back:
                        CloseImageButton.SetImageResource(Resource.Drawable.backarrow);
                        CloseImageButton.Visibility = ViewStates.Visible;
                        break;
                    case BackButtonState.Close:
                        CloseImageButton.SetImageResource(Resource.Drawable.close_white);
                        CloseImageButton.Visibility = ViewStates.Visible;
                        if (loadingView.Visibility == ViewStates.Gone)
                        {
                            CloseImageButton.Visibility = ViewStates.Visible;
                        }

                        break;
                    case BackButtonState.Hidden:
                        CloseImageButton.Visibility = ViewStates.Invisible;
                        break;
                }
            });
        }

        public void SetTitleText(string titleText)
        {
            ParentAc?.RunOnUiThread(() => PageTitleTextView.Text = titleText);
        }

        /// <summary>
        /// Sets this fragment as the click listener, so a tap reaches OnClick and then
        /// CloseButton_Click.
        /// </summary>
        public void SetRightButtonAsCloseButton()
        {
            ParentAc?.RunOnUiThread(() =>
            {
                RightToolBarTextView.SetOnClickListener(this);
                RightToolBarTextView.Visibility = ViewStates.Visible;
                this.RightToolBarTextView.Text = "Close";
            });
        }

        /// <summary>
        /// Clears the listener, so the text is display-only; BackBtn_Click reads it to detect the
        /// "1/3" step.
        /// </summary>
        public void SetRightButtonText(string buttonText)
        {
            ParentAc?.RunOnUiThread(() =>
            {
                RightToolBarTextView.SetOnClickListener(null);
                RightToolBarTextView.Visibility = ViewStates.Visible;
                this.RightToolBarTextView.Text = buttonText;
            });
        }

        public void HideRightButton()
        {
            ParentAc?.RunOnUiThread(() =>
            {
                RightToolBarTextView.SetOnClickListener(null);
                RightToolBarTextView.Visibility = ViewStates.Invisible;
            });
        }

        /// <summary>
        /// Dispatches by view id: the right toolbar text closes the page and the image button
        /// navigates back.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.webfragment_righttoolbartext)
            {
                CloseButton_Click();
            }

            if (v.Id == Resource.Id.webfragment_exitButton)
            {
                BackBtn_Click();
            }
        }
    }
}
