/*
 * Shows order tracking in a web fragment that starts its asynchronous setup in the constructor and
 * hides primary navigation from OnCreate. On each resume it hides the header bar when the tab-bar
 * feature is active, and hides the cog, order-tracking, BrariTra and bell toolbar buttons.
 */
using Android.OS;
using Android.Views;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using static Android.Views.ViewGroup;
using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.Web
{
    public class OrderTrackingWebFragment : BaseWebFragment
    {
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        public OrderTrackingWebFragment(string transferSessionUrl, IDictionary<string, string> headers)
            : base(transferSessionUrl, headers)
        {
            // Setup starts at construction, before OnCreate, and is not awaited.
            InitWebViewFragmentAsync().FireAndForget();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // Set before base.OnCreate so the base creation sees it.
            HidePrimaryNavigation = true;
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();

            HeaderbarView.Visibility = _featureService.IsFeatureActive("AndroidTabBar") ? ViewStates.Gone : ViewStates.Visible;
            ToolbarController?.UpdateCogVisibility(isVisible: false);
            ToolbarController?.UpdateOrderTrackingVisibility(isVisible: false);
            ToolbarController?.UpdateBrariTraButtonVisibility(visible: false);
            ToolbarController?.UpdateBellButtonVisibility(visible: false, enabled: false);
        }
    }
}
