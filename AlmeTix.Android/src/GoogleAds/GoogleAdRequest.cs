/*
 * Builds and runs one Ad Manager native-ad load for a single ad unit and reports the outcome
 * through the RequestFailed and RequestSucceeded callbacks as GoogleAd objects. The constructor
 * prepares both the loader and the request, copying each custom target into the request's
 * targeting and taking AppDepartmentCode out to stamp on every result. Execute then starts the
 * load. A no-fill failure triggers one reload.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Gms.Ads;
using Android.Gms.Ads.AdManager;
using Android.Gms.Ads.NativeAd;
using Java.Lang;
using Exception = System.Exception;
using static Android.Gms.Ads.AdManager.AdManagerAdRequest;
using GoogleAdView = Android.Gms.Ads.AdManager.AdManagerAdView;
using AlmeTix.Shared.GoogleAds;

namespace AlmeTix.Android.GoogleAds
{
    public class GoogleAdRequest : Java.Lang.Object, IGoogleAdRequest, INativeCustomFormatAdOnCustomFormatAdLoadedListener,
        INativeCustomFormatAdOnCustomClickListener
    {
        private readonly string _adUnitId;
        private readonly Dictionary<string, string> _customTargets;
        private readonly AdLoader _adLoader;
        private readonly AdManagerAdRequest _adRequest;
        public Action<IGoogleAd> RequestFailed { get; set; }
        public Action<IGoogleAd> RequestSucceeded { get; set; }
        private readonly string _departmentCode;
        /// <summary>
        /// Allows a single automatic retry after a no-fill error and is cleared once that retry has
        /// started.
        /// </summary>
        private bool _canRetry = true;

        public GoogleAdRequest(string adUnitId, string publisherProvidedId, Dictionary<string, string> customTargets = null)
        {
            _adUnitId = adUnitId;
            _customTargets = customTargets;
            // Leaves _departmentCode null when there are no targets or the key is absent.
            _customTargets?.TryGetValue("AppDepartmentCode", out _departmentCode);

            _adLoader = new AdLoader.Builder(Application.Context, adUnitId)
                .WithAdListener(new LoadAdListener(OnAdFailedToLoad))
                .ForCustomFormatAd("11938357", this, this).Build();

            var adRequestBuilder = new Builder();

            adRequestBuilder.SetPublisherProvidedId(publisherProvidedId);

            if (customTargets != null)
            {
                foreach (var customTargetPair in customTargets)
                {
                    adRequestBuilder.AddCustomTargeting(customTargetPair.Key, customTargetPair.Value);
                }
            }

            _adRequest = adRequestBuilder.Build();
        }

        public void Execute()
        {
            _adLoader.LoadAd(_adRequest);
        }

        private void OnAdFailedToLoad(LoadAdError loadAdError)
        {
            // RequestFailed is still invoked for the no-fill error that starts the retry, so
            // subscribers may hear a failure and then a success for a single Execute.
            if (loadAdError.Code == AdRequest.ErrorCodeNoFill && _canRetry)
            {
                _adLoader.LoadAd(_adRequest);
                _canRetry = false;
            }

            RequestFailed?.Invoke(new GoogleAd(_adUnitId, null, _departmentCode, loadAdError.Message));
        }

        public void OnCustomFormatAdLoaded(INativeCustomFormatAd nativeCustomFormatAd)
        {
            RequestSucceeded?.Invoke(new GoogleAd(_adUnitId, nativeCustomFormatAd, _departmentCode, null));
        }

        public void OnCustomClick(INativeCustomFormatAd nativeCustomFormatAd, string assetKey)
        {
        }

        /// <summary>
        /// Adapts the SDK's AdListener to a delegate so load failures reach OnAdFailedToLoad.
        /// </summary>
        private class LoadAdListener : AdListener
        {
            private readonly Action<LoadAdError> _action;

            public LoadAdListener(Action<LoadAdError> action)
            {
                _action = action;
            }

            public override void OnAdFailedToLoad(LoadAdError loadAdError)
            {
                base.OnAdFailedToLoad(loadAdError);
                _action.Invoke(loadAdError);
            }
        }
    }
}
