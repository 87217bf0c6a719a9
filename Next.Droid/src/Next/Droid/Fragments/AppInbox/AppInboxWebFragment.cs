/*
 * Shows one app inbox message as HTML in a WebView, with its title in the toolbar. The constructor
 * that takes a message keeps it in a field and also copies its title and HTML into the fragment
 * arguments. A fragment rebuilt by the platform through the empty constructor has a null field but
 * can still render from those arguments. OnResume hides the toolbar's action buttons and shows the
 * title, not centered.
 */
using AndroidX.Browser.CustomTabs;
using AndroidX.ConstraintLayout.Widget;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Next.Droid.WebViewClients;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Views;
using AlmeTix.Shared;
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using System;
using Android.Content;

namespace Next.Droid.Fragments.AppInbox
{
    public class AppInboxWebFragment : BaseFragment
    {
        private const string TitleArgumentKey = "app_inbox_web_title";
        private const string ContentArgumentKey = "app_inbox_web_content_html";

        private readonly LaunchExponeaAppInboxWebViewSelectorMessage _appInboxMessage;

        private WebView _webView;

        /// <summary>
        /// The platform uses this constructor when it recreates the fragment; the content then
        /// comes only from Arguments.
        /// </summary>
        public AppInboxWebFragment()
        {
        }

        public AppInboxWebFragment(LaunchExponeaAppInboxWebViewSelectorMessage message)
        {
            _appInboxMessage = message;
            var args = new Bundle();
            // A missing message is stored as empty strings, so the arguments always hold both
            // keys.
            args.PutString(TitleArgumentKey, message.ExponeaAppInboxMessage?.Title ?? string.Empty);
            args.PutString(ContentArgumentKey, message.ExponeaAppInboxMessage?.ContentHtml ?? string.Empty);
            Arguments = args;
        }

        protected override int LayoutResource => Resource.Layout.fragment_app_inbox_web;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            _webView = view.FindViewById<WebView>(Resource.Id.fragment_app_inbox_web_web_view);
            string urlPath = Resources.GetString(Resource.String.AppInboxHTMLContentURLPath);
            _webView.SetWebViewClient(new AppInboxWebClient(urlPath));
            HidePrimaryNavigation = true;
            // Uses the live message first, then the saved arguments, then empty text.
            Title = _appInboxMessage?.ExponeaAppInboxMessage?.Title ?? Arguments?.GetString(TitleArgumentKey) ?? string.Empty;

            _webView.Settings.DefaultTextEncodingName = "utf-8";
            // With a null base URL the page loads as about:blank, so relative references in the
            // HTML have nothing to resolve against. Handling of loads is left to
            // AppInboxWebClient.
            _webView.LoadDataWithBaseURL(
                null,
                _appInboxMessage?.ExponeaAppInboxMessage?.ContentHtml ?? Arguments?.GetString(ContentArgumentKey) ?? string.Empty,
                "text/html",
                "utf-8",
                null);

            return view;
        }

        public override void OnResume()
        {
            // Each resume reapplies the toolbar settings and the title, so returning to this
            // fragment restores them.
            base.OnResume();
            ToolbarController?.UpdateCogVisibility(false);
            ToolbarController?.UpdateOrderTrackingVisibility(false);
            ToolbarController?.UpdateBrariTraButtonVisibility(false);
            ToolbarController?.UpdateBellButtonVisibility(false, false);
            ToolbarController?.AddToolbarTitleText(Title);
            ToolbarController?.CenterToolbarTitleText(false);
        }
    }
}
