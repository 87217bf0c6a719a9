using Android.Widget;
using System;
using Android.Gms.Ads;
using Android.Gms.Ads.AdManager;

namespace Next.Droid.Platform.Infrastructure
{
    public class CustomAdListener : AdListener
    {
        /// <summary>
        /// Each callback is optional; a null one is skipped when its event fires.
        /// </summary>
        Action<AdManagerAdView> onAdLoadedAction;
        Action<AdManagerAdView> onAdFailedToLoadAction;
        Action onAdOpenedAction;
        Action onAdClickedAction;
        Action onAdLeftApplicationAction;
        Action onAdClosedAction;
        AdManagerAdView AssociatedGoogleAdView;

        public CustomAdListener()
        { }


        public CustomAdListener(AdManagerAdView associatedGoogleAdView,
                                Action<AdManagerAdView> onAdLoadedAction = null,
                                Action<AdManagerAdView> onAdFailedToLoadAction = null,
                                Action onAdOpenedAction = null,
                                Action onAdClickedAction = null,
                                Action onAdLeftApplicationAction = null,
                                Action onAdClosedAction = null)
        {
            AssociatedGoogleAdView = associatedGoogleAdView;

            this.onAdLoadedAction = onAdLoadedAction;
            this.onAdFailedToLoadAction = onAdFailedToLoadAction;
            this.onAdOpenedAction = onAdOpenedAction;
            this.onAdClickedAction = onAdClickedAction;
            this.onAdLeftApplicationAction = onAdLeftApplicationAction;
            this.onAdClosedAction = onAdClosedAction;
        }

        public override void OnAdLoaded()
        {
            onAdLoadedAction?.Invoke(AssociatedGoogleAdView);
        }

        /// <summary>
        /// The error is dropped; the failure callback gets only the associated ad view.
        /// </summary>
        public override void OnAdFailedToLoad(LoadAdError loadAdError)
        {
            onAdFailedToLoadAction?.Invoke(AssociatedGoogleAdView);
        }

        public override void OnAdOpened()
        {
            onAdOpenedAction?.Invoke();
        }

        public override void OnAdClicked()
        {
            onAdClickedAction?.Invoke();
        }

        /// <summary>
        /// The SDK has no left-application event any more, so this runs only when called directly.
        /// </summary>
        public void OnAdLeftApplication()
        {
            onAdLeftApplicationAction?.Invoke();
        }

        public override void OnAdClosed()
        {
            onAdClosedAction?.Invoke();
        }
        /// <summary>
        /// This is a public method, not an override; the SDK's close event reaches OnAdClosed,
        /// and this runs the same onAdClosedAction when called directly.
        /// </summary>
        public void onAdClosed()
        {
            onAdClosedAction?.Invoke();
        }
    }
}
