/*
 * Checkout variant of the web fragment. Its constructor starts the session hand-over immediately
 * without awaiting it, and its override sends that hand-over to checkout with the
 * continue-shopping and my-account intent URLs and the analytics client id. OnCreate marks the
 * fragment full-screen, hides primary navigation and tags an initiate-purchase event.
 */
using Android.App.Roles;
using Android.Content;
using Android.OS;
using BranchXamarinSDK;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Models;
using System.Threading.Tasks;
using AlmeTix.Android.AndroidInterfaceImplementations.Interfaces;
using AlmeTix.Android.WebViewClients;
using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;

namespace Next.Droid.Fragments.Web
{
    public class CheckoutPhoneWebFragment : BaseWebFragment
    {
        private readonly IOrderService _orderService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IOrderService>();
        private readonly IConfigurationProvider _configurationProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IConfigurationProvider>();
        private readonly IAnalyticsService _analyticsService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IAnalyticsService>();

        public CheckoutPhoneWebFragment() : base(viewClient: null)
        {
            // The hand-over starts during construction and is not awaited. When it answers,
            // InitWebViewFragmentAsync loads the result.
            InitWebViewFragmentAsync().FireAndForget();
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Makes NavigateBack close a post-login page instead of going back.
            IsFullScreen = true;
            HidePrimaryNavigation = true;
            _analyticsService.TagEvent(BranchEventType.INITIATE_PURCHASE);
        }
        public override Task<RedirectData> GetSessionTransferTask()
        {
            return _orderService.TransferSessionToCheckout(IntentUrls.ContinueShopping, IntentUrls.GoToMyAccount, _configurationProvider.GAClientId);
        }
    }
}
