/*
 * Presents the account area as a root-level, persisted web fragment that hides primary navigation.
 * OnCreate chooses the title from the login state, adjusts the toolbar when the account tab is
 * active, and then starts the asynchronous web view setup without awaiting it. Each resume sets
 * the toolbar title when the tab-bar feature is on. It also retries a deferred biometric login
 * when a logged-out user is on the login page, then records the screen name from the page title
 * and URL.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Helpers;
using Next.Droid.WebViewClients;
using System.Collections.Generic;
using AlmeTix.Android.AndroidInterfaceImplementations.Interfaces;
using AlmeTix.Android.WebViewClients;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.Web
{
    public class MyAccountWebFragment : BaseWebFragment, IPersisted
    {
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();

        public override bool IsRootPage => true;
        public override bool HidePrimaryNavigation => true;

        public MyAccountWebFragment() : base()
        {
        }

        public MyAccountWebFragment(string transferSessionUrl, IDictionary<string, string> headers) 
            : base(transferSessionUrl, headers)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // Set before base.OnCreate, so it is available when the toolbar is updated just below;
            // it is the translated "My Account" when logged in, otherwise "Sign In".
            Title = _clientSession.IsLoggedIn ? _translationProvider.Translate("My Account") : _translationProvider.Translate("Sign In");

            // Toolbar changes happen only when the account tab is the active one in the tabbed
            // activity.
            if (Activity is StartTabbedActivity tabbedActivity && tabbedActivity.GetActiveTab() == ValvaVexTab.MyAccount)
            {
                SynchroniseToolbarAndMegaNav();
                UpdateToolbar(Title);
                ToolbarController?.UpdateDisplayHomeVisibility(isVisible: false);
                ToolbarController?.CenterToolbarTitleText(visible: true);
                SynchroniseToolbarAndMegaNav();
            }

            base.OnCreate(savedInstanceState);

            // Not awaited, so OnCreate returns before the web view setup finishes.
            InitWebViewFragmentAsync().FireAndForget();
        }

        public override void OnStart()
        {
            base.OnStart();
            HeaderbarView.Visibility = _featureService.IsFeatureActive("AndroidTabBar") ? ViewStates.Gone : ViewStates.Visible;
        }

        public override void OnResume()
        {
            base.OnResume();

           if (_featureService.IsFeatureActive("AndroidTabBar"))
            {
                ToolbarController?.SetToolbarTitle(Title, true);
            }

            // All four conditions must hold: not logged in, on the login page, a
            // CustomWebViewClient in use, and a biometric login deferred by it.
            if (!_clientSession.IsLoggedIn && ViewModel.IsLoginPage(WebView.Url) 
                && WebViewClient is CustomWebViewClient viewClient && viewClient.IsBiometricLoginDeferred)
            {
                viewClient.AttemptBiometricLogin();
            }

            ViewModel.TrackScreenName(WebView.Title, WebView.Url);
        }
    }
}
