/*
 * Shows the sizing guide web page in a WebView inside a modal fragment. OnCreate sets the view
 * model's LoadCallback to LoadWebViewUrl, and OnStart asks the view model to load the guide. The
 * WebView stays invisible behind a spinner until the page finishes, when a script from
 * SizingGuideViewModel is run in it. CustomWebViewClient reports back-navigation availability
 * through UpdateBack, which shows or hides the back button. The close button uses CloseCallback or
 * pops the back stack, then re-enables the sizing guide button on the product page.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Next.Droid.Fragments.ProductPage;
using Next.Droid.Platform.Controls;
using Next.Droid.WebViewClients;
using TelmeZo.Enumerations;
using TelmeZo.Extensions;
using TelmeZo.Services.Interfaces;
using TelmeZo.ViewModels;
using AlmeTix.Shared.CustomEvents;

namespace Next.Droid.Fragments.SizingGuide
{
    public class PhoneSizingGuideWebFragment : BaseViewModelFragment<SizingGuideViewModel>, IWebView
    {
        private readonly Action closeAction;
        private bool _isFromSizeSelector { get; set; }
        public override string Title => "Sizing Guide";
        public WebView PhoneSizingGuideWebView { get; set; }

        public View ContainerView { get; set; }

        public ImageButton BackBtn { get; set; }

        protected override int LayoutResource => Resource.Layout.FragmentPhonesizingguidewebview;

        public TextView SizingGuideTextView { get; set; }

        public NextLoadingSpinnerView LoadingSpinner { get; set; }

        public CloseFunction CloseCallback { get; set; }

        public PhoneSizingGuideWebFragment()
        {
        }


        /// <summary>
        /// When opened from the size selector, the title bar holder is hidden.
        /// </summary>
        public PhoneSizingGuideWebFragment(bool isFromSizeSelector)
        {
            _isFromSizeSelector = isFromSizeSelector;
        }

        public PhoneSizingGuideWebFragment(Action closeAction) : this()
        {
            this.closeAction = closeAction;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ModalHeaderImageType = PopUpHeaderImageType.None;
            ViewModel.LoadCallback = LoadWebViewUrl;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view is inflated and wired once per instance; later calls return the cached
            // ContainerView without adding listeners again.
            if (ContainerView == null)
            {
                ContainerView = inflater.Inflate(LayoutResource, container, false);
                PhoneSizingGuideWebView = ContainerView.FindViewById<WebView>(Resource.Id.NativeWebView);
                SizingGuideTextView = ContainerView.FindViewById<TextView>(Resource.Id.SizingGuideTitle);
                BackBtn = ContainerView.FindViewById<ImageButton>(Resource.Id.BackBtn);
               LoadingSpinner = ContainerView.FindViewById<NextLoadingSpinnerView>(Resource.Id.nextLoadingSpinnerView);

                BackBtn?.SetImageResource(Resource.Mipmap.left_arrow);
                BackBtn?.BringToFront();

                var closeButton = ContainerView.FindViewById<TextView>(Resource.Id.Close);
                // The close label's layout text is replaced by its translation.
                closeButton.Text = closeButton.Text.Translate();
                closeButton.Click += (sender, e) =>
                {
                    // A set CloseCallback replaces the default pop of the back stack.
                    if (CloseCallback != null)
                        CloseCallback();
                    else 
                        Activity.SupportFragmentManager.PopBackStack();

                    // Looks for the ProductDetails child inside the ProductPage fragment; when
                    // either is absent, nothing is re-enabled.
                    var productDetails = Activity.SupportFragmentManager.FindFragmentByTag("ProductPage")?.ChildFragmentManager
                                   .FindFragmentByTag("ProductDetails") as ProductPageDetailsFragment;
                    if (productDetails != null)
                    {
                        productDetails.SizingGuideBtn.Enabled = true;
                    }
                };
                LoadingSpinner.Visibility = ViewStates.Visible;
                var webClient = new CustomWebViewClient(false, true);
                webClient.ParentWebView = PhoneSizingGuideWebView;
                webClient.CanGoBackChanged += UpdateBack;
                // Only forwards to CloseCallback, so with no callback set this close request has
                // no effect.
                webClient.CloseParent = () => CloseCallback?.Invoke();
                PhoneSizingGuideWebView.SetWebViewClient(webClient);
                // Hidden until WebClient_PageFinished, so the page is never shown before it
                // finishes loading.
                PhoneSizingGuideWebView.Visibility = ViewStates.Invisible;
                webClient.PageFinished += WebClient_PageFinished; ;
                if (_isFromSizeSelector)
                {
                    var sizingGuideTitleHolder = ContainerView.FindViewById<RelativeLayout>(Resource.Id.rlSizingGuideTitleHolder);
                    sizingGuideTitleHolder.Visibility = ViewStates.Gone;
                }
            }

            return ContainerView;
        }

        private void WebClient_PageFinished(object sender, EventArgs e)
        {
            // A javascript: URL runs the script in the page that is currently loaded.
            PhoneSizingGuideWebView.LoadUrl("javascript:" + SizingGuideViewModel.NavRemovalScripts);
            PhoneSizingGuideWebView.Visibility = ViewStates.Visible;
            LoadingSpinner.Visibility = ViewStates.Gone;
        }

        private void BackBtn_Click(object sender, EventArgs e)
        {
            if (PhoneSizingGuideWebView.CanGoBack())
            {
                PhoneSizingGuideWebView.GoBack();
            }
        }
        
        /// <summary>
        /// A true value shows the back button and subscribes BackBtn_Click; false hides it and
        /// unsubscribes.
        /// </summary>
        public void UpdateBack(object sender, BoolEventArgs state)
        {
            if (state.Value)
            {
                BackBtn.Visibility = ViewStates.Visible;
                BackBtn.Click += BackBtn_Click;
            }
            else
            {
                BackBtn.Visibility = ViewStates.Gone;
                BackBtn.Click -= BackBtn_Click;
            }
        }

        public override void OnStart()
        {
            base.OnStart();
            // The title is read right after LoadSizingGuide is called.
            ViewModel.LoadSizingGuide();
            SizingGuideTextView.Text = ViewModel.ViewTitle;
        }

        public override void OnResume()
        {
            base.OnResume();
        }
        
        public void LoadWebViewUrl(string url)
        {
            // JavaScript and DOM storage are switched on before LoadUrl so the first load already
            // has them; the initial scale of 200 is a percentage.
            PhoneSizingGuideWebView.Settings.JavaScriptEnabled = true;
            PhoneSizingGuideWebView.Settings.DomStorageEnabled = true;
            PhoneSizingGuideWebView.LoadUrl(url);
            PhoneSizingGuideWebView.SetInitialScale(200);


            PhoneSizingGuideWebView.Settings.UseWideViewPort = true;
            PhoneSizingGuideWebView.Settings.LoadWithOverviewMode = true;
            PhoneSizingGuideWebView.Settings.SetSupportZoom(true);
            PhoneSizingGuideWebView.Settings.BuiltInZoomControls = true;
            // Pinch zoom stays on while the on-screen zoom buttons are hidden.
            PhoneSizingGuideWebView.Settings.DisplayZoomControls = false;

        }
        /// <summary>
        /// Goes back one page in the WebView when it has history, otherwise does nothing.
        /// </summary>
        public void NavigateBack()
        {
            BackBtn_Click(null, null);
        }
        public bool HasHistoricNav()
        {
            return PhoneSizingGuideWebView.CanGoBack();
        }
        public override void OnDestroy()
        {
            // Child views are removed before Destroy releases the WebView.
            PhoneSizingGuideWebView.RemoveAllViews();
            PhoneSizingGuideWebView.Destroy();
            base.OnDestroy();
        }
        public delegate void CloseFunction();



    }

}
