using Android.Widget;
using System;
using Android.Gms.Ads;

namespace Next.Droid.Platform.Infrastructure
{
    public class CustomAdListener : AdListener
    {
        /// <summary>
        /// Each callback is optional; a null one is skipped when its event fires.
        /// </summary>
        Action<PublisherAdView> onAdLoadedAction;
        Action<PublisherAdView> onAdFailedToLoadAction;
        Action onAdOpenedAction;
        Action onAdClickedAction;
        Action onAdLeftApplicationAction;
        Action onAdClosedAction;
        PublisherAdView AssociatedGoogleAdView;

        public CustomAdListener()
        { }


        public CustomAdListener(PublisherAdView associatedGoogleAdView,
                                Action<PublisherAdView> onAdLoadedAction = null,
                                Action<PublisherAdView> onAdFailedToLoadAction = null,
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
        /// The error code is dropped; the failure callback gets only the associated ad view.
        /// </summary>
        public override void OnAdFailedToLoad(int errorCode)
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

        public override void OnAdLeftApplication()
        {
            onAdLeftApplicationAction?.Invoke();
        }
        /// <summary>
        /// This is a new public method, not an override, so the SDK's close event does not reach
        /// it; onAdClosedAction runs only when this is called directly.
        /// </summary>
        public void onAdClosed()
        {
            onAdClosedAction?.Invoke();
        }
    }
}
