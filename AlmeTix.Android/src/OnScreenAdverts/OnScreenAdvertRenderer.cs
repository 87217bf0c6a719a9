/*
 * Renders the shared OnScreenAdvert element with a native GoogleAdNativeView. It loads an advert
 * from the element's ad unit id or its attached PLP item, and relays the view's rendered, failed
 * and clicked events back to the element. OnElementChanged tears down the old native view,
 * unsubscribing its handlers before disposing it, and builds a fresh one for the new element.
 * Later AdUnitId changes reload the advert into the current view.
 */
using System;
using Android.Content;
using AlmeTix.Android.GoogleAds;
using AlmeTix.Shared.OnScreenAdverts;
using AlmeTix.Shared.Plp.Item;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(OnScreenAdvert), typeof(AlmeTix.Android.OnScreenAdverts.OnScreenAdvertRenderer))]

namespace AlmeTix.Android.OnScreenAdverts
{
    public class OnScreenAdvertRenderer : ViewRenderer
    {
        private GoogleAdNativeView _nativeView;

        public OnScreenAdvertRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            // Handlers are removed before Dispose so the old view cannot call back into this
            // renderer.
            if (e.OldElement != null && _nativeView != null)
            {
                SetNativeControl(null);
                _nativeView.Rendered -= NativeViewOnRendered;
                _nativeView.Failed -= NativeViewOnFailed;
                _nativeView.Clicked -= NativeViewOnClicked;
                _nativeView.Dispose();
                _nativeView = null;
            }

            if (e.NewElement != null)
            {
                _nativeView = new GoogleAdNativeView(global::Android.App.Application.Context);
                _nativeView.Rendered += NativeViewOnRendered;
                _nativeView.Failed += NativeViewOnFailed;
                _nativeView.Clicked += NativeViewOnClicked;

                SetNativeControl(_nativeView);

                var advert = Element as OnScreenAdvert;
                if (advert != null && !string.IsNullOrEmpty(advert.AdUnitId))
                {
                    _nativeView.LoadAdvert(advert.AdUnitId);
                }

                // When an element has both a non-empty AdUnitId and a PLP item, LoadAdvert runs
                // twice, and the second call uses the item's unit id and targets.
                var ad = Element as OnScreenAdvert;
                if (ad != null)
                {
                    var googleAdPlpItem = ad.GoogleAdPlpItem;
                    if (googleAdPlpItem != null)
                    {
                        // A null unit id on the item is passed as an empty string.
                        _nativeView?.LoadAdvert(googleAdPlpItem.AdUnitId ?? "", googleAdPlpItem.CustomTargets);
                    }
                }
            }

            base.OnElementChanged(e);
        }

        private void NativeViewOnClicked(object sender, EventArgs e)
        {
            var advert = Element as OnScreenAdvert;
            // Passes the native view's deep link, or null if there is no view, to the element.
            advert?.OnAdvertClicked(_nativeView?.DeepLink);
        }

        private void NativeViewOnRendered(object sender, EventArgs e)
        {
            var advert = Element as OnScreenAdvert;
            advert?.OnAdvertLoaded();
        }

        private void NativeViewOnFailed(object sender, EventArgs e)
        {
            var advert = Element as OnScreenAdvert;
            advert?.OnAdvertLoadFailed();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only AdUnitId changes trigger a reload, and an empty id is ignored, so the current
            // advert stays.
            if (e.PropertyName == OnScreenAdvert.AdUnitIdProperty.PropertyName)
            {
                var advert = Element as OnScreenAdvert;
                if (advert != null && !string.IsNullOrEmpty(advert.AdUnitId))
                {
                    _nativeView?.LoadAdvert(advert.AdUnitId);
                }
            }
        }
    }
}
