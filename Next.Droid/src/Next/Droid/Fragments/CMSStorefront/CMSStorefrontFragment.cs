/*
 * Shows a CMS storefront page in a WebView and keeps the toolbar, the loading spinner and an error
 * panel in step with it. The fragment asks CMSStorefrontViewModel to set up the page, then reacts
 * to its Html and HasErrored changes. It either loads a hosted URL or renders HTML against the
 * session's base URL, or it shows the error panel. It registers as the view model's listener, and
 * the Handle methods route each kind of link, mostly by publishing messenger-hub messages. An
 * injected script passes page messages through AddToBagJavascriptInterface, on the main thread, to
 * the view model's add-to-bag handling.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Fragments.PersonalisedItem;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using Next.Droid.WebViewClients;
using TelmeZo.Extensions;
using TelmeZo.ViewModels;
using TelmeZo.ViewModels.Interfaces;
using Square.OkHttp3;
using TinyMessenger;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Fragments.CMSStorefront
{
    public class CMSStorefrontFragment : BaseViewModelFragment<CMSStorefrontViewModel>,
    ICMSStorefrontViewModelListener,
    ICMSWebViewListener,
    IAddToBagWebListener
    {
        /// <summary>
        /// Listens for window message events and passes each event's data, stringified, to the
        /// bridge object. The name AddToBagJavascriptInterface here must match the name passed to
        /// AddJavascriptInterface in SetupWebView, or the call finds no object.
        /// </summary>
        private const string AddToBagJavascript = @"window.addEventListener('message',function(e){ console.log(JSON.stringify(e.data)); AddToBagJavascriptInterface.AddToBagJavascriptCallback(JSON.stringify(e.data)); })";

        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();

        private WebView _cmsStorefrontWebView;
        private RelativeLayout _errorLayout;
        private TextView _errorTitle;
        private TextView _errorMessage;
        private Button _errorButton;
        private NextLoadingSpinnerViewGrey _loadingSpinner;
        private CMSWebViewClient _webViewClient;
        private CMSWebChromeClient _webChromeClient;
        /// <summary>
        /// The web view's vertical scroll offset, saved in OnDestroyView. It is restored once, on
        /// the next finished load, so returning to this page keeps its place.
        /// </summary>
        private int _previousScrollPosition;
        /// <summary>
        /// True once the message listener has been injected into the current view's page. It is
        /// reset in OnDestroyView so that a recreated web view gets the script again.
        /// </summary>
        private bool _addedAddToBagJavaScriptInterface;
        private AddToBagPopoverHelper _addToBagPopoverHelper;

        private readonly string _pageId;
        private readonly bool _isHelpPage;
        private readonly AddToBagJavascriptInterface _addToBagJavascriptInterface;
        private readonly ITypefaceProvider _typefaceProvider;
        protected override int LayoutResource => Resource.Layout.fragment_cmsstorefront;

        /// <summary>
        /// The page id is used for tracking in OnCreate and for the view model's setup in
        /// SetupWebView. isHelpPage is passed through to that setup.
        /// </summary>
        public CMSStorefrontFragment(string pageId, bool isHelpPage = false)
        {
            _pageId = pageId;
            _isHelpPage = isHelpPage;
            _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
            _addToBagJavascriptInterface = new AddToBagJavascriptInterface(this);
        }

        protected CMSStorefrontFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Registering here, before any view exists, lets the view model call the link handlers
            // below as soon as setup runs.
            ViewModel.StorefrontListener = this;
            // Records a page-visit pixel event for this page id.
            var pixelData = new PixelTrackData(PixelTrackType.VisitPage, true, _pageId, "cmsstorefront");
            _analyticsService.PixelSearchTrack(pixelData);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _cmsStorefrontWebView = view.FindViewById<WebView>(Resource.Id.cmsstorefront_webview);
            _errorLayout = view.FindViewById<RelativeLayout>(Resource.Id.error_layout);
            _errorTitle = view.FindViewById<TextView>(Resource.Id.errorTitle);
            _errorMessage = view.FindViewById<TextView>(Resource.Id.errorMessage);
            _errorButton = view.FindViewById<Button>(Resource.Id.errorButton);
            _loadingSpinner = view.FindViewById<NextLoadingSpinnerViewGrey>(Resource.Id.loading_spinner);

            // The web view stays hidden and the spinner shows until content arrives. The spinner
            // is hidden only by FinishedLoadingCMS or ShowErrorState.
            _cmsStorefrontWebView.Visibility = ViewStates.Invisible;
            _errorLayout.Visibility = ViewStates.Invisible;
            _loadingSpinner.Visibility = ViewStates.Visible;

            SetText();
            SetupWebView();

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // SetupWebView has already started the view model's setup, and the handler was only
            // just attached. This check loads content that was already available, because no Html
            // change event will fire for it.
            if (!string.IsNullOrEmpty(ViewModel.Html) && !string.IsNullOrEmpty(ViewModel.CurrentPageId))
            {
                LoadCMSStorefront();
            }

            _errorButton.Click += ErrorButton_Click;
            HidePrimaryNavigation = true;
            return view;
        }

        public override void OnPause()
        {
            base.OnPause();
            // Toolbar scrolling is switched on only while this page is resumed.
            ToolbarController?.ToggleToolbarScrolling(false);
        }

        public override void OnResume()
        {
            base.OnResume();

            SetToolbarTitle();
            ToolbarController?.UpdateToolbarVisibility(true);
            ToolbarController?.ToggleToolbarScrolling(true);
            ToolbarController?.UpdateOrderTrackingVisibility(false);
            ToolbarController?.UpdateBrariTraButtonVisibility(false);
            ToolbarController?.UpdateBellButtonVisibility(false, false);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Detaching here stops view-model changes from reaching views that have been
            // destroyed.
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            _errorButton.Click -= ErrorButton_Click;
            // Clears the page id so the view model no longer holds a current page while this view
            // is gone.
            ViewModel.CurrentPageId = null;
            ViewModel.StopAwaitingBagUpdate();
            // Saved so that FinishedLoadingCMS can scroll back here when the view is rebuilt.
            _previousScrollPosition = _cmsStorefrontWebView.ScrollY;
            _addedAddToBagJavaScriptInterface = false;
            ToolbarController?.RemoveToolbarTitleText();
        }

        public override void OnBackPressed()
        {
            ToolbarController?.RemoveToolbarTitleText();

            // When the tab-bar feature is on, this override leaves the back stack alone. Otherwise
            // it pops this fragment at once.
            if (_featureService.IsFeatureActive("AndroidTabBar") is false)
            {
                Activity?.SupportFragmentManager?.PopBackStackImmediate();
            }
        }

        private void SetText()
        {
            _errorTitle.Text = "Sorry, something went wrong.".Translate();
            _errorMessage.Text = "This is likely an issue at our end, but it could be that you’re not connected to the internet. Please check your internet connection and then try again.".Translate();
            _errorButton.Text = "BACK".Translate();
            Typeface mediumTypeface = _typefaceProvider.MediumTypeface();
            _errorTitle.SetTypeface(mediumTypeface, TypefaceStyle.Normal);
            _errorButton.SetTypeface(mediumTypeface, TypefaceStyle.Normal);
            Typeface regularTypeface = _typefaceProvider.RegularTypeface();
            _errorMessage.SetTypeface(regularTypeface, TypefaceStyle.Normal);
        }

        private void SetupWebView()
        {
            _webViewClient = new CMSWebViewClient();
            _webViewClient.SetAddToBagWebListener(this);
            // A client error leads to the same error panel as the view model's HasErrored.
            _webViewClient.HasErrored = () => ShowErrorState();
            _webViewClient.CMSLinkSelected = (url) => ViewModel.CMSLinkSelected(url);
            _webViewClient.FinishedLoadingCMS = () =>
            {
                // The callback may arrive off the UI thread, so view changes are posted to it. If
                // the fragment has no activity, nothing runs.
                Activity?.RunOnUiThread(() =>
                {
                    // A saved offset of 0 means nothing to restore. Resetting it to 0 means later
                    // loads in the same view start at the top.
                    if (_previousScrollPosition != 0)
                    {
                        _cmsStorefrontWebView.ScrollY = _previousScrollPosition;
                        _previousScrollPosition = 0;
                    }

                    SetToolbarTitle();
                    ToolbarController?.UpdateCogVisibility(false);
                    ToolbarController?.UpdateOrderTrackingVisibility(false);
                    ToolbarController?.UpdateBrariTraButtonVisibility(false);
                    ToolbarController?.UpdateBellButtonVisibility(false, false);
                    _loadingSpinner.Visibility = ViewStates.Invisible;
                });
            };

            _webChromeClient = new CMSWebChromeClient();
            // Page scripts, the injected message listener and the bridge all need JavaScript.
            _cmsStorefrontWebView.Settings.JavaScriptEnabled = true;
            // A setting of 100 means 100%.
            _cmsStorefrontWebView.SetInitialScale(100);
            _cmsStorefrontWebView.Settings.UseWideViewPort = true;
            _cmsStorefrontWebView.Settings.LoadWithOverviewMode = true;
            // We need the viewport width to stay restraint on mobile websites.
            _cmsStorefrontWebView.Settings.SetSupportZoom(false);
            // A setting of 100 means 100%.
            _cmsStorefrontWebView.Settings.TextZoom = 100;
            _cmsStorefrontWebView.Settings.BuiltInZoomControls = true;
            _cmsStorefrontWebView.Settings.DisplayZoomControls = false;
            // Cached resources are used when present, even if stale, and the network only
            // otherwise.
            _cmsStorefrontWebView.Settings.CacheMode = CacheModes.CacheElseNetwork;
            _cmsStorefrontWebView.Settings.SetAppCacheEnabled(true);
            _cmsStorefrontWebView.Settings.LoadsImagesAutomatically = true;
            _cmsStorefrontWebView.Settings.AllowContentAccess = true;
            // Lets an HTTPS page load some HTTP sub-resources, such as images, as the WebView's
            // compatibility mode allows.
            _cmsStorefrontWebView.Settings.MixedContentMode = MixedContentHandling.CompatibilityMode;
            _cmsStorefrontWebView.SaveEnabled = true;
            // HTML 5 storage must be enabled for CMS.
            _cmsStorefrontWebView.Settings.DomStorageEnabled = true;
            _cmsStorefrontWebView.SetWebViewClient(_webViewClient);
            _cmsStorefrontWebView.SetWebChromeClient(_webChromeClient);
#pragma warning disable CS0618 // Type or member is obsolete
            _cmsStorefrontWebView.AddJavascriptInterface(_addToBagJavascriptInterface, "AddToBagJavascriptInterface");
#pragma warning restore CS0618 // Type or member is obsolete

            // Not awaited. Its results come back through the Html and HasErrored property changes
            // handled below.
            ViewModel.SetupStorefront(_pageId, _isHelpPage).FireAndForget();
        }

        private void ErrorButton_Click(object sender, EventArgs e)
        {
            Activity?.OnBackPressed();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(CMSStorefrontViewModel.Html):
                    LoadCMSStorefront();
                    break;
                case nameof(CMSStorefrontViewModel.HasErrored):
                    ShowErrorState();
                    break;
            }
        }

        private void LoadCMSStorefront()
        {
            // The Html value "HostedPLP", in any letter case, means no HTML. The page is loaded
            // from the view model's hosted-site URL instead, and the base-URL check below is
            // skipped.
            if (ViewModel.Html.Equals("HostedPLP", StringComparison.OrdinalIgnoreCase))
            {
                _cmsStorefrontWebView?.LoadUrl(ViewModel.GetHostedSiteUrl());
                _cmsStorefrontWebView.Visibility = ViewStates.Visible;
                _errorLayout.Visibility = ViewStates.Invisible;
                return;
            }

            _cmsStorefrontWebView.Visibility = ViewStates.Visible;
            _errorLayout.Visibility = ViewStates.Invisible;

            // Inline HTML needs the session's base URL to resolve its relative resource paths.
            // Without one the page shows the error panel instead.
            if (string.IsNullOrWhiteSpace(_clientSession.CMSWebViewBaseResourceURL))
            {
                ShowErrorState();
                return;
            }

            _cmsStorefrontWebView?.LoadDataWithBaseURL(_clientSession.CMSWebViewBaseResourceURL, ViewModel.Html, "text/html", "utf-8", null);
            // The background colour parsed from the HTML is applied to the view as well, so the
            // area outside the page content matches it.
            var backgroundColor = ViewModel.GetBackgroundColourFromHTML();
            _cmsStorefrontWebView?.SetBackgroundColor(backgroundColor.ToAndroid(backgroundColor));
        }

        private void ShowErrorState()
        {
            _cmsStorefrontWebView.Visibility = ViewStates.Invisible;
            _errorLayout.Visibility = ViewStates.Visible;
            _loadingSpinner.Visibility = ViewStates.Invisible;
        }

        public void HandleHelpLink(string url)
        {
            // The checks run in order, so a URL containing both "/terms" and "/privacy" opens
            // terms. Any other help URL opens the general help page with an empty id.
            if (url.Contains("/terms"))
            {
                _messengerHub.PublishMessage(new HelpMessage("terms-and-conditions"));
            }
            else if (url.Contains("/privacy"))
            {
                _messengerHub.PublishMessage(new HelpMessage("cookies-and-privacy-policy"));
            }
            else
            {
                _messengerHub.PublishAsync(new ZendeskHelpPageSelectedMessage(string.Empty));
            }
        }

        public void HandleEmail(string url)
        {
            Intent intent = new Intent(Intent.ActionSendto);
            // ActionSendto with a mailto URI opens an email app. The whole URI, address and any
            // query, is lowercased first.
            intent.SetData(Android.Net.Uri.Parse(url?.ToLower()));
            View?.Context?.StartActivity(intent);
        }

        public void HandleTelephone(string url)
        {
            // Dialling is attempted only when the activity returns a TelephonyManager. Otherwise
            // the tap does nothing.
            var telephonyManager = ((Context)Activity)?.GetSystemService(Context.TelephonyService) as TelephonyManager;
            if (telephonyManager != null)
            {
                Intent intent = new Intent(Intent.ActionDial);
                intent.SetData(Android.Net.Uri.Parse(url?.ToLower()));
                View?.Context?.StartActivity(intent);
            }
        }

        public void HandleExternalWeb(string url)
        {
            // A null URL is sent as an empty string.
            _messengerHub.PublishAsync(new LaunchExternalUrlMessage(null, url ?? ""));
        }

        public void HandleStorefrontLink(string url)
        {
            CreateCMSStorefrontFragment(url);
        }

        private void CreateCMSStorefrontFragment(string url)
        {
            // With the tab-bar feature on, opening the page is left to whoever handles the
            // message. Otherwise a new instance of this fragment is added over containerView on
            // the UI thread and pushed to the back stack, so Back returns here.
            if (_featureService.IsFeatureActive("AndroidTabBar") == true)
            {
                _messengerHub.PublishAsync(new CMSStorefrontSelectedMessage()
                {
                    PageId = url
                });
            }
            else
            {
                Activity?.RunOnUiThread(() =>
                {
                    var cmsStorefrontFragment = new CMSStorefrontFragment(url);
                    AndroidX.Fragment.App.FragmentTransaction fragmentTransaction = Activity?.SupportFragmentManager.BeginTransaction();
                    if (fragmentTransaction != null)
                    {
                        fragmentTransaction.Add(Resource.Id.containerView, cmsStorefrontFragment, cmsStorefrontFragment.Tag);
                        fragmentTransaction.AddToBackStack(cmsStorefrontFragment.Tag);
                        Activity?.SupportFragmentManager.CommitTransactionSafely(fragmentTransaction);
                    }
                });
            }
        }

        public void HandleCategoryLink(string url)
        {
            _messengerHub.PublishAsync(new CategorySelectedMessage(url));
        }

        public void HandleBrandsAZLink(string url)
        {
            _messengerHub.PublishAsync(new CategorySelectedMessage(url, null, null, SearchType.BrandsAZ));
        }

        public void HandleProductDetailsPageLink(string url)
        {
            // The product number is the URL's last six characters. For example, a URL ending
            // "/ab1234" gives "ab1234".
            var productNumber = url?[^6..] ?? string.Empty;

            _messengerHub.PublishAsync(new ProductSelectedMessage(null, itemNumber: productNumber));
        }

        public void HandleEvouchersProductDetailsPageLink(string url)
        {
            if (_featureService.IsFeatureActive("Evouchers"))
            {
                // When e-vouchers are on, the product number is the absolute URL's last path
                // segment: a path "/x/y/AB123" has segments "/", "x/", "y/", "AB123", giving
                // "AB123". An invalid URL, or an empty last segment, publishes nothing.
                var validUrl = System.Uri.TryCreate(url, UriKind.Absolute, out var uri);
                var productNumber = validUrl ? uri.Segments.Last() : null;

                if (!string.IsNullOrEmpty(productNumber))
                {
                    _messengerHub.PublishAsync(new ProductSelectedMessage(null, itemNumber: productNumber));
                }
            }
            else
            {
                _messengerHub.PublishAsync(new LaunchExternalUrlMessage(
                    this,
                    url.Replace("api.", "www."),
                    _stringProvider.EvoucherExternalRedirectTitle,
                    _stringProvider.EvoucherExternalRedirectMessage
                    ));
            }
        }

        public void HandleKeywordSearch(string keyword)
        {
            _messengerHub.PublishAsync(new PerformKeywordSearchMessage(keyword));
        }

        public void HandleSaleClearanceLink(string url)
        {
            _messengerHub.PublishAsync(new CategorySelectedMessage(url, null, SearchType.CMSCategory));
        }

        public void DidError()
        {
            ShowErrorState();
        }

        public void DidFinishLoading()
        {
            // Method included to satisfy interface.
        }

        public void ItemSelected(string url)
        {
            ViewModel?.CMSLinkSelected(url);
        }

        public void HandlePdf(string url)
        {
            _messengerHub.PublishAsync(new CategorySelectedMessage(url));
        }

        public void HandleMyAccount(string url)
        {
            _messengerHub.PublishAsync(new MyAccountMessage(MyAccountMessageInstruction.Open)
            {
                TargetUrl = url,
            });
        }

        public void HandleHomepage(string url)
        {
            // Publishes the home navigation, clears this web view's history, then goes back
            // through the activity.
            _messengerHub.PublishAsync(new HomeMessage());
            _cmsStorefrontWebView?.ClearHistory();
            Activity?.OnBackPressed();
        }

        public void SetToolbarTitle()
        {
            // The title is set only once the web view has a page title, and only when this
            // fragment is the one on show. This stops a page in the background from overwriting
            // the toolbar.
            if (_featureService.IsFeatureActive("AndroidTabBar") == true)
            {
                if (!string.IsNullOrEmpty(_cmsStorefrontWebView.Title))
                {
                    if (this == (Activity as Activities.Start.StartTabbedActivity)?.GetCurrentVisibleFragment())
                    {
                        Title = _cmsStorefrontWebView.Title;
                        ToolbarController?.SetToolbarTitle(Title, false);
                        ToolbarController?.CenterToolbarTitleText(false);
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(_cmsStorefrontWebView.Title))
                {
                    // Without the tab bar, the last fragment in the manager counts as the one on
                    // show.
                    if (this == Activity?.SupportFragmentManager?.Fragments?.LastOrDefault())
                    {
                        ToolbarController?.AddToolbarTitleText(_cmsStorefrontWebView.Title);
                    }
                }
            }
        }

        public override void OnVisible()
        {
            SetToolbarTitle();
        }

        public void PageFinishedLoading(string url)
        {
            // The message listener is added once per view. Without the flag, each finished load in
            // the same view would add another listener, and each message would then reach the
            // bridge several times.
            if (_addedAddToBagJavaScriptInterface is false)
            {
                _cmsStorefrontWebView.EvaluateJavascript(AddToBagJavascript, new JavaScriptResult());
                _addedAddToBagJavaScriptInterface = true;
            }
        }

        public void AddToBagJavascriptCallback(string json)
        {
            ViewModel.AddToBagJavascriptCallback(json);
        }

        public void HandleGiftCardsProductDetailsPageLink(string url)
        {
            if (_featureService.IsFeatureActive("GiftCards"))
            {
                var validUrl = System.Uri.TryCreate(url, UriKind.Absolute, out var uri);
                var productNumber = validUrl ? uri.Segments.Last() : null;

                if (!string.IsNullOrEmpty(productNumber))
                {
                    _messengerHub.PublishAsync(new ProductSelectedMessage(null, itemNumber: productNumber));
                }
            }
            else
            {
                _messengerHub.PublishAsync(new LaunchExternalUrlMessage(
                    this, 
                    url.Replace("api.", "www."), 
                    _stringProvider.GiftCardExternalRedirectTitle, 
                    _stringProvider.GiftCardExternalRedirectMessage
                    ));
            }
        }

        public void LaunchConfirmationPopUp(string itemNumber, string optionNumber)
        {
            // A new helper is made for each popover and kept in the field so it stays referenced
            // while shown.
            _addToBagPopoverHelper = new AddToBagPopoverHelper(this);
            _addToBagPopoverHelper.ShowPopover(itemNumber, optionNumber);
        }
    }

    /// <summary>
    /// A Java-visible object that the web page calls by the name it was registered under. It passes
    /// each message string to its listener.
    /// </summary>
    public class AddToBagJavascriptInterface : Java.Lang.Object
    {
        private readonly IAddToBagWebListener _addToBagWebListener;

        public AddToBagJavascriptInterface(IAddToBagWebListener addToBagWebListener)
        {
            _addToBagWebListener = addToBagWebListener;
        }

        public AddToBagJavascriptInterface(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>
        /// JavascriptInterface and Export make this method callable from page JavaScript. The
        /// WebView calls it on a background thread, not the UI thread.
        /// </summary>
        [Android.Webkit.JavascriptInterface]
        [Java.Interop.Export]
        public void AddToBagJavascriptCallback(Java.Lang.String message)
        {
            try
            {
                // Posts the call to the main thread, because the listener goes on to the view
                // model and the UI.
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                {
                    _addToBagWebListener.AddToBagJavascriptCallback(message.ToString());
                });
            }
            catch (Exception)
            {
            }
        }
    }
}
