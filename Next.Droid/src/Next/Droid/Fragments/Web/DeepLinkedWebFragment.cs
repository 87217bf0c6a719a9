/*
 * Configures a base web fragment for deep-linked pages: it starts with an empty title and, on
 * creation, switches to full-screen mode with primary navigation hidden.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AlmeTix.Android.WebViewClients;
using AlmeTix.Shared.Providers.Interfaces;
using View = Android.Views.View;

namespace Next.Droid.Fragments.Web
{
    public class DeepLinkedWebFragment : BaseWebFragment
    {
        public DeepLinkedWebFragment()
            : base()
        {
            TitleText = "";
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            IsFullScreen = true;
            HidePrimaryNavigation = true;
        }
    }
}
