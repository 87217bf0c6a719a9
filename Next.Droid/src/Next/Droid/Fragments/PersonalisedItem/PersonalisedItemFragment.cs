/*
 * Hosts a web page for personalising an item in a WebView and bridges it to the native bag flow.
 * PersonalisedItemWebViewClient reports page starts and finishes to the fragment, which shows an
 * overlay and spinner while a page loads. When a page finishes, the fragment either closes the
 * screen on the close URL, lets the view model complete an add-to-bag, or injects a listener for
 * posted messages. PersonalisedItemJavascriptInterface forwards those messages, and page JSON
 * content, to the fragment on the UI thread. The view model's parsed result then drives bag
 * replies, confirmation popovers, PDF opening, scrolling and resizing. Image uploads go through
 * PersonalisedItemWebChromeClient to a gallery picker, and the picked result is returned to the
 * page in OnActivityResult.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;
using TelmeZo.ViewModels;
using View = Android.Views.View;
using static Next.Droid.Helpers.AddToBagPopoverHelper;

namespace Next.Droid.Fragments.PersonalisedItem
{
    public class PersonalisedItemFragment : BaseViewModelFragment<PersonalisedItemViewModel>, IPersonalisedItemWebListener, View.IOnTouchListener
    {
        /// <summary>
        /// Registers a window message listener that serialises each message's data and passes it to
        /// MadeToMeasureJavascriptCallback. The interface name inside the script must match the
        /// name given to AddJavascriptInterface.
        /// </summary>
        private const string MadeToMeasureAddToBagJavascript = @"window.addEventListener('message',function(e){ PersonalisedItemJavascriptInterface.MadeToMeasureJavascriptCallback(JSON.stringify(e.data)); })()";

        /// <summary>
        /// A finished page whose URL contains this value closes the screen. The match uses
        /// Contains, so extra text around it still matches.
        /// </summary>
        private const string CloseWebPage = "https://configurator.example/s/app/shop_mobile/en_GB/[CloseClicked]";

        /// <summary>
        /// OnActivityResult parses a picker result only for this request code.
        /// </summary>
        private const int PickerIntentRequestCode = 1001;

        private View viewHider;
        private NextLoadingSpinnerViewGrey _loadingView;
        private WebView personalisedItemWebView;
        private PersonalisedItemWebViewClient personalisedItemWebViewClient;
        private PersonalisedItemWebChromeClient personalisedItemWebChromeClient;
        /// <summary>
        /// Set by OnShowFileChooser and answered in OnActivityResult. A new chooser request
        /// replaces the stored callback.
        /// </summary>
        private IValueCallback filePathCallback;
        /// <summary>
        /// Becomes true after the first listener injection, so later page finishes take the final
        /// branch of PageFinishedLoading instead.
        /// </summary>
        private bool addedListener;

        /// <summary>
        /// Null when the parameterless constructor is used. Every call on it uses ?., so add-to-bag
        /// notifications are then skipped.
        /// </summary>
        private readonly IPersonalisedItemListener personalisedItemListener;
        protected override int LayoutResource => Resource.Layout.personalised_item_fragment;

        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();

        public PersonalisedItemFragment()
        {

        }

        public PersonalisedItemFragment(IPersonalisedItemListener personalisedItemListener)
        {
            this.personalisedItemListener = personalisedItemListener;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, null, savedInstanceState);

            // The add-to-bag frame is shown only when the item is being edited from the bag.
            view.FindViewById<View>(Resource.Id.addToBagFrameLayout).Visibility =
            (ViewModel.CustomisedItemEditType == CustomisedItemEditType.FromBag
            ? ViewStates.Visible
            : ViewStates.Gone);

           personalisedItemWebView = view.FindViewById<WebView>(Resource.Id.personalisedItemWebView);

            viewHider = view.FindViewById<View>(Resource.Id.overlayView);

            _loadingView = view.FindViewById<NextLoadingSpinnerViewGrey>(Resource.Id.loadingView);

            personalisedItemWebViewClient = new PersonalisedItemWebViewClient(this);
            personalisedItemWebView.SetWebViewClient(personalisedItemWebViewClient);

            personalisedItemWebChromeClient = new PersonalisedItemWebChromeClient(this);
            personalisedItemWebView.SetWebChromeClient(personalisedItemWebChromeClient);
            
            // The page's scripts call back into native code through this object, using the name
            // given here.
            personalisedItemWebView.AddJavascriptInterface(new PersonalisedItemJavascriptInterface(Activity, this), "PersonalisedItemJavascriptInterface");

            // These settings are applied before OnViewCreated loads the first URL. JavaScript must
            // be on for the injected scripts and the bridge to run.
            personalisedItemWebView.Settings.JavaScriptEnabled = true;
            personalisedItemWebView.Settings.AllowFileAccess = true;
            personalisedItemWebView.Settings.DomStorageEnabled = true;
            personalisedItemWebView.Settings.BuiltInZoomControls = true;


            personalisedItemWebView.RequestFocus(FocusSearchDirection.Down); //Put focus on the web view
            personalisedItemWebView.SetOnTouchListener(this); //Listen for touch events for the web view to put focus on it.

            HidePrimaryNavigation = true;

            // The subscription is made only for fulfilment type "F". OnDestroyView removes it
            // under the same condition, and the handler also removes itself once the bag update
            // finishes.
            if (ViewModel.PersonalisedItem.FulfilmentType == "F")
            {
                _clientSession.CurrentSession.PropertyChanged += ClientSession_PropertyChanged;
            }
            
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The URL is loaded only after OnCreateView has attached both clients and the bridge,
            // so the first page's events reach this fragment.
            personalisedItemWebView.LoadUrl(ViewModel.GetGatewayUrl());
        }

        /// <summary>
        /// Returns true when the WebView consumed the back press by going back in its history.
        /// False lets the caller handle it.
        /// </summary>
        public bool OnBackButtonPressed()
        {
            if (personalisedItemWebView.CanGoBack())
            {
                personalisedItemWebView.GoBack();
                return true;
            }

            return false;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The result stays null when the picker was cancelled, was another request or returned
            // no data. It is still passed to the callback, because the WebView's pending file
            // chooser must be answered before it can open another.
            global::Android.Net.Uri[] result = null;
            if (requestCode == PickerIntentRequestCode && resultCode == (int)Result.Ok && data != null)
            {
                result = WebChromeClient.FileChooserParams.ParseResult(resultCode, data);
            }

            filePathCallback.OnReceiveValue(result);
        }

        public override void OnDestroyView()
        {
            if (ViewModel.PersonalisedItem.FulfilmentType == "F")
            {
                _clientSession.CurrentSession.PropertyChanged -= ClientSession_PropertyChanged;
            }
            
            base.OnDestroyView();
        }

        /// <summary>
        /// Shown on every page start. Only the last two branches of PageFinishedLoading hide these
        /// again.
        /// </summary>
        public void PageStartedLoading()
        {
            viewHider.Visibility = ViewStates.Visible;
            _loadingView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The checks run in this order: close URL, view model completion, first listener
        /// injection, then re-injection for pages whose JSON is not fetched. A page that needs its
        /// JSON fetched after the first injection keeps the overlay visible while AddItemToBag
        /// takes over.
        /// </summary>
        public void PageFinishedLoading(string url)
        {
            if (url.Contains(CloseWebPage))
            {
                NavigateBack();
                return;
            }
            if (ViewModel.PageFinishedLoading(url))
            {
                personalisedItemListener?.AddedToBag();
            }
            else if (!addedListener)
            {
                // JavaScriptResult discards the script's return value.
                personalisedItemWebView.EvaluateJavascript(MadeToMeasureAddToBagJavascript, new JavaScriptResult());
                addedListener = true;

                viewHider.Visibility = ViewStates.Gone;
                _loadingView.Visibility = ViewStates.Gone;
            }
            else if(!ViewModel.ShouldGetJsonContent(url))
            {
                personalisedItemWebView.EvaluateJavascript(MadeToMeasureAddToBagJavascript, new JavaScriptResult());
                viewHider.Visibility = ViewStates.Gone;
                _loadingView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The result's flags are checked independently, so one message can trigger several of the
        /// actions below, in this order.
        /// </summary>
        public async Task MadeToMeasureJavascriptCallback(string message)
        {
            var result = ViewModel.JavascriptCallback(message);

            if (result.IsAddToBagCall)
            {
                personalisedItemWebView.EvaluateJavascript(result.ResultMessage, new JavaScriptResult()); 
            }

            // A plain success, neither fitting nor measurement, notifies the listener for
            // fulfilment type "F" and navigates back otherwise. Fitting and measurement successes
            // show the confirmation popover instead.
            if (result.IsAddToBagSuccessful && !result.IsFitting && !result.IsMeasurement)
            {
                if (ViewModel.PersonalisedItem.FulfilmentType == "F")
                {
                    personalisedItemListener?.AddedToBag();
                }
                else
                {
                    NavigateBack();
                }
            }

            if (result.IsAddToBagSuccessful)
            {
                if (result.IsFitting || result.IsMeasurement)
                {
                    await LaunchConfirmationPopUp(result.ItemCode);
                }
            }

            // A URL ending in "pdf" is handed to an external viewer through ACTION_VIEW; any other
            // URL loads in the WebView. Exceptions, such as having no activity able to show a PDF,
            // are only logged.
            if (result.IsOpenPDF && ViewModel.MadeToMeasurePDFurl != null)
            {
                try
                {
                    if (ViewModel.MadeToMeasurePDFurl.EndsWith("pdf"))
                    {
                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetDataAndType(global::Android.Net.Uri.Parse(ViewModel.MadeToMeasurePDFurl), "application/pdf");
                        StartActivity(intent);
                    }
                    else
                    {
                        personalisedItemWebView.LoadUrl(ViewModel.MadeToMeasurePDFurl);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error with WebView for Customised Items: " + e.Message);
                }

            }

            if (result.IsScrollToCall)
            {
                personalisedItemWebView.ScrollTo(0, result.Y);
            }

            // The view model's height is converted from dips to pixels, and the current width is
            // kept.
            if (result.IsFrameResize)
            {
                personalisedItemWebView.LayoutParameters = 
                new RelativeLayout.LayoutParams(personalisedItemWebView.Width, _pixelDipConverter.GetPixelFromDips((float)result.Height));
            }
        }

        /// <summary>
        /// Receives the text of the first pre element on a JSON page. If the view model accepts it,
        /// the listener is notified. The screen then navigates back when editing from the bag, or
        /// from the new product page on Android 9 (API P). If the view model rejects it, the
        /// WebView goes back one page. Either way a blank page is loaded last.
        /// </summary>
        public void AddItemToBag(string json)
        {
            if (ViewModel.AddItemToBag(json))
            {
                personalisedItemListener?.AddedToBag();

                const BuildVersionCodes specificSdkVersion = BuildVersionCodes.P;

                if (ViewModel.CustomisedItemEditType == CustomisedItemEditType.FromBag
                    || (ViewModel.CustomisedItemEditType == CustomisedItemEditType.FromNewPDP &&
                        Build.VERSION.SdkInt == specificSdkVersion))
                {
                    NavigateBack();
                }
            }
            else
            {
                personalisedItemWebView.GoBack();
            }

            personalisedItemWebView.LoadUrl("about:blank");
        }

        /// <summary>
        /// Only down and up events are examined, to give the WebView focus. Returning false lets
        /// the WebView process every touch as usual.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (v == personalisedItemWebView)
            {
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                    case MotionEventActions.Up:
                        if (!v.HasFocus)
                        {
                            v.RequestFocus(); //On ACTION_DOWN or ACTION_UP, if the web view does not already have the focus, request focus.
                        }
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Opens a gallery picker limited to JPEG and PNG images. The result comes back in
        /// OnActivityResult under PickerIntentRequestCode.
        /// </summary>
        public void OnShowFileChooser(IValueCallback filePathCallback)
        {
            this.filePathCallback = filePathCallback;

            Intent intent = new Intent(Intent.ActionPick);
            intent.SetType("image/*");
            var mimeTypes = new[] { "image/jpeg", "image/png" };
            intent.PutExtra(Intent.ExtraMimeTypes, mimeTypes);
            StartActivityForResult(intent, PickerIntentRequestCode);
        }

        public bool ShouldGetJsonContent(string url)
        {
            return ViewModel.ShouldGetJsonContent(url);
        }

        /// <summary>
        /// Waits one second, then shows the popover on the UI thread. An empty or null item number
        /// shows nothing. On Android 9 the screen also navigates back, and in every case where the
        /// popover is shown a blank page is loaded.
        /// </summary>
        private async Task LaunchConfirmationPopUp(string itemNumber, string optionCode = "01", string customItemReference = "")
        {
            await Task.Delay(1000);
            if (!string.IsNullOrEmpty(itemNumber))
            {
                Activity.RunOnUiThread(() =>
                {
                    new AddToBagPopoverHelper(this)?.ShowPopover(itemNumber, optionCode, customItemReference);
                    const BuildVersionCodes specificSdkVersion = BuildVersionCodes.P;

                    if (Build.VERSION.SdkInt == specificSdkVersion)
                    {
                        NavigateBack();
                    }
                    
                    personalisedItemWebView.LoadUrl("about:blank");
                });
            }
        }

        /// <summary>
        /// Acts only when BagUpdateInProgress changes to false. The handler unsubscribes first, so
        /// the popover is launched at most once per subscription. The item number is passed with
        /// its dashes removed, and the launch task is not awaited.
        /// </summary>
        private void ClientSession_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_clientSession.CurrentSession.BagUpdateInProgress) && !_clientSession.CurrentSession.BagUpdateInProgress)
            {
                _clientSession.CurrentSession.PropertyChanged -= ClientSession_PropertyChanged;
                
                LaunchConfirmationPopUp(ViewModel.PersonalisedItem.ItemNumber.RemoveDashesInItemCode(), customItemReference: ViewModel.CustomItemReference)
                    .FireAndForget();
            }
        }

        /// <summary>
        /// With the "AndroidTabBar" feature active, the activity's own back handling runs.
        /// Otherwise the fragment back stack is popped directly.
        /// </summary>
        private void NavigateBack()
        {
            if (_featureService.IsFeatureActive("AndroidTabBar"))
            {
                Activity?.OnBackPressed();
                return;
            }

            Activity?.SupportFragmentManager?.PopBackStack();
        }
    }

    /// <summary>
    /// Callbacks that the web client, chrome client and JavaScript bridge use to reach the
    /// fragment.
    /// </summary>
    public interface IPersonalisedItemWebListener
    {
        void OnShowFileChooser(IValueCallback filePathCallback);
        void AddItemToBag(string json);
        bool ShouldGetJsonContent(string url);
        void PageStartedLoading();
        void PageFinishedLoading(string url);
        Task MadeToMeasureJavascriptCallback(string message);
    }

    public interface IPersonalisedItemListener
    {
        void AddedToBag();
    }

    public class PersonalisedItemWebViewClient : WebViewClient
    {
        /// <summary>
        /// Reads the inner HTML of the page's first pre element and passes it to
        /// GetHtmlContentJavascriptCallback, which ends in AddItemToBag.
        /// </summary>
        private const string GetHtmlContentJavascript =
            @"javascript:window.PersonalisedItemJavascriptInterface.GetHtmlContentJavascriptCallback(document.getElementsByTagName('pre')[0].innerHTML);";

        private readonly IPersonalisedItemWebListener personalisedItemWebListener;

        public PersonalisedItemWebViewClient(IPersonalisedItemWebListener personalisedItemWebListener)
        {
            this.personalisedItemWebListener = personalisedItemWebListener;
        }

        public override void OnPageStarted(WebView view, string url, global::Android.Graphics.Bitmap favicon)
        {
            personalisedItemWebListener.PageStartedLoading();
            base.OnPageStarted(view, url, favicon);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            // The content fetch is started before PageFinishedLoading runs for the same URL.
            if (personalisedItemWebListener.ShouldGetJsonContent(url))
            {
                view.LoadUrl(GetHtmlContentJavascript);
            }

            personalisedItemWebListener.PageFinishedLoading(url);
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            base.OnReceivedError(view, request, error);
        }

        public override void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
        {
            base.OnReceivedHttpError(view, request, errorResponse);
        }
    }

    public class PersonalisedItemWebChromeClient : WebChromeClient
    {
        private readonly IPersonalisedItemWebListener personalisedItemWebListener;

        public PersonalisedItemWebChromeClient(IPersonalisedItemWebListener personalisedItemWebListener)
        {
            this.personalisedItemWebListener = personalisedItemWebListener;
        }

        /// <summary>
        /// Returning true tells the WebView that the chooser is handled and that the callback will
        /// be answered later.
        /// </summary>
        public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams)
        {
            base.OnShowFileChooser(webView, filePathCallback, fileChooserParams);
            
            personalisedItemWebListener.OnShowFileChooser(filePathCallback);

            return true;
        }
    }

    /// <summary>
    /// Receives the values returned by EvaluateJavascript and ignores them.
    /// </summary>
    public class JavaScriptResult : Java.Lang.Object, IValueCallback
    {
        public void OnReceiveValue(Java.Lang.Object value)
        {
            
        }
    }

    /// <summary>
    /// WebView calls these methods on its own background thread, so each one posts its work to the
    /// UI thread before touching the fragment.
    /// </summary>
    public class PersonalisedItemJavascriptInterface : Java.Lang.Object
    {
        private readonly Activity activity;
        private readonly IPersonalisedItemWebListener personalisedItemWebListener;

        public PersonalisedItemJavascriptInterface(Activity activity, IPersonalisedItemWebListener personalisedItemWebListener)
        {
            this.activity = activity;
            this.personalisedItemWebListener = personalisedItemWebListener;
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object. The activity and listener are left
        /// null on this path.
        /// </summary>
        public PersonalisedItemJavascriptInterface(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }


        [global::Android.Webkit.JavascriptInterface]
        [Java.Interop.ExportAttribute]
        public void MadeToMeasureJavascriptCallback(Java.Lang.String message)
        {
            activity.RunOnUiThread(async () =>
            {
                await personalisedItemWebListener.MadeToMeasureJavascriptCallback(message.ToString());
            });
        }

        [Java.Interop.ExportAttribute]
        [global::Android.Webkit.JavascriptInterface]
        public void GetHtmlContentJavascriptCallback(Java.Lang.String message)
        {
            activity.RunOnUiThread(() =>
            {
                personalisedItemWebListener.AddItemToBag(message.ToString());
            });
        }
    }
}
