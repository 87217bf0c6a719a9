/*
 * Shows a help page in a web fragment with a translated "Help" title. OnCreateView hides the
 * WebView and switches the window to adjust-resize soft input, and OnDestroy sets it to
 * adjust-nothing. Each resume configures the toolbar: the header bar follows the tab-bar feature,
 * the title is added but not centred, the other toolbar buttons are hidden and the drawer
 * indicator is disabled.
 */
using Android.OS;
using Android.Views;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using AlmeTix.Android.WebViewClients;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.Web
{
    public class ZendeskWebFragment : BaseWebFragment
    {
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();

        /// <summary>
        /// The optional viewClient is passed straight to the base constructor.
        /// </summary>
        public ZendeskWebFragment(string transferSessionUrl, IDictionary<string, string> headers, BaseWebViewClient viewClient = null) 
            : base(transferSessionUrl, headers, viewClient)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // Set before base.OnCreate runs.
            Title = _translationProvider.Translate("Help");
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Gone removes the WebView from layout entirely.
            WebView.Visibility = ViewStates.Gone;

            // Adjust-resize shrinks the window when the soft keyboard opens; the setting is on the
            // activity window, so it persists until OnDestroy changes it.
            Activity?.Window?.SetSoftInputMode(SoftInput.AdjustResize);
                       
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            HeaderbarView.Visibility = _featureService.IsFeatureActive("AndroidTabBar") ? ViewStates.Gone : ViewStates.Visible;
            ToolbarController?.UpdateCogVisibility(isVisible: false);
            ToolbarController?.AddToolbarTitleText(Title);
            ToolbarController?.CenterToolbarTitleText(visible: false);
            ToolbarController?.UpdateOrderTrackingVisibility(isVisible: false);
            ToolbarController?.UpdateBrariTraButtonVisibility(visible: false);
            ToolbarController?.UpdateBellButtonVisibility(visible: false, enabled: false);

            // Turns off the drawer toggle indicator while this page is showing.
            DrawerMenuController.DrawerIndicatorEnabled = false;
        }

        public override void OnDestroy()
        {
            // The window setting outlives the fragment, so it is changed back before the base
            // teardown.
            Activity?.Window?.SetSoftInputMode(SoftInput.AdjustNothing);

            base.OnDestroy();
        }
    }
}
