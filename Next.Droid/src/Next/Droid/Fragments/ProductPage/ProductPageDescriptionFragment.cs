/*
 * Shows a product's description as HTML inside a WebView on a slide-in page. The constructor
 * stores the style, sub-style and colour to describe. OnCreateView finds and configures the
 * WebView, turns on toolbar scrolling and attaches a ProductDescriptionWebViewClient.
 * OnViewCreated then builds the HTML through IProductDescriptionHelper, Base64-encodes it and
 * loads it, so it relies on OnCreateView having already set DescriptionWebView.
 */
using Android.OS;
using Android.Text.Format;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Helpers;
using TelmeZo.Helpers;
using TelmeZo.Models;
using TelmeZo.Providers;
using System;
using System.Collections.Generic;
using System.Text;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Fragments.ProductPage
{
    public class ProductPageDescriptionFragment : BaseFragment
    {
        private string productDescriptionHtml = null;
        /// <summary>
        /// Resolved from Ioc.Default when the fragment is constructed; GetRequiredService throws if
        /// no implementation is registered.
        /// </summary>
        private readonly ITranslationProvider translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private ProductDescriptionWebViewClient productDescriptionWebViewClient = null;
        private readonly IProductDescriptionHelper productDescriptionHelper = Ioc.Default.GetRequiredService<IProductDescriptionHelper>();
        private List<View> logoViews = null;
        public override string Title => translationProvider.Translate("Description");
        /// <summary>
        /// Always false here, so the helper is always asked for the phone layout.
        /// </summary>
        public bool IsTablet => false;

        private WebView DescriptionWebView { get; set; }

       
        IToolbarUIController _toolbar;
        public StartPhoneActivity ParentAc { get; set; }

        /// <summary>
        /// The three values are only stored here and are read later in OnViewCreated.
        /// </summary>
        public ProductPageDescriptionFragment(ProductStyle style, SubStyle subStyle, CustomColor customColor)
        {
            ActiveStyle = style;
            ActiveCustomColour = customColor;
            ActiveSubStyle = subStyle;
            logoViews = new List<View>();
            AnimationResource = Resource.Animation.slide_in_right;
            ExitAnimationResource = Resource.Animation.slide_out_right;
        }

        public bool LogosAdded { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            HidePrimaryNavigation = true;
            base.OnCreate(savedInstanceState);
        }

        protected override int LayoutResource => Resource.Layout.fragment_product_page_description;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            ToolbarController?.ToggleToolbarScrolling(true);
            // Must be assigned here because OnViewCreated dereferences DescriptionWebView without
            // a null check.
            DescriptionWebView = view.FindViewById<WebView>(Resource.Id.DescriptionWebview);
            DescriptionWebView.Settings.DomStorageEnabled = true;
            // The as-cast yields null under any other activity, so the activity-level toggle is
            // then skipped.
            ParentAc = Activity as StartPhoneActivity;
            if (ParentAc is not null)
            {
                ParentAc.ToggleToolbarScrolling(true);
            }

            productDescriptionWebViewClient = new ProductDescriptionWebViewClient();
            DescriptionWebView.SetWebViewClient(productDescriptionWebViewClient);


            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
            ToolbarController?.SetToolbarTitle(Title, false);

        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            DescriptionWebView.Settings.JavaScriptEnabled = true;

            productDescriptionHtml = ProductDescriptionHtml(ActiveStyle, ActiveSubStyle, ActiveCustomColour);
            // With the "base64" encoding, LoadData expects already-encoded content, which
            // ProductDescriptionHtml supplies, so characters such as '#' or '%' in the raw HTML
            // are not misread.
            DescriptionWebView.LoadData(productDescriptionHtml, "text/html", "base64");
        }

        private void HeaderActionButton_Click(object sender, EventArgs e)
        {
            // Goes back only when the fragment's Context is a StartBaseActivity; otherwise the
            // click does nothing.
            if (Context is StartBaseActivity activity)
            {
                activity.OnBackPressed();
            }
        }

        public string ProductDescriptionHtml(ProductStyle activeStyle, SubStyle activeSubStyle, CustomColor customColor)
        {
            // Text direction follows the session's selected language, so
            // ClientSession.Current.Country must be set before the view is created.
            string description = productDescriptionHelper.GenerateProductDescriptionInHtml(activeStyle, activeSubStyle, customColor, IsTablet, ClientSession.Current.Country.SelectedLanguage.IsRightToLeft);
            // For example, "<p>é</p>" becomes its UTF-8 bytes and then the Base64 text
            // "PHA+w6k8L3A+".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(description));
        }


        /// <summary>
        /// These three properties hold the constructor's arguments until OnViewCreated passes them
        /// to ProductDescriptionHtml.
        /// </summary>
        public ProductStyle ActiveStyle { get; set; }

        public SubStyle ActiveSubStyle { get; set; }

        public CustomColor ActiveCustomColour { get; set; }

        public override void OnStop()
        {
            base.OnStop();
        }
    }
}
