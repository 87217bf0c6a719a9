// Stand-in for the Xamarin.GooglePlayServices bindings (Android.Gms.*: Tasks, Common, Ads, advertising id); no Play services here, so calls into them give the type's default.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Gms.Ads.AdManager;

namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
        internal readonly Task<Java.Lang.Object> Inner;
        internal Task(Java.Lang.Object result) => Inner = System.Threading.Tasks.Task.FromResult(result);
        public bool IsComplete => true;
        public bool IsSuccessful => true;
        public Java.Lang.Object Result => Inner.Result;
    }
}

namespace Android.Gms.Extensions
{
    public static class TasksExtensions
    {
        public static Task<Java.Lang.Object> AsAsync(this Android.Gms.Tasks.Task task) => task.Inner;
        public static TaskAwaiter<Java.Lang.Object> GetAwaiter(this Android.Gms.Tasks.Task task) => task.Inner.GetAwaiter();
    }
}

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0, ServiceMissing = 1, ServiceVersionUpdateRequired = 2, ServiceDisabled = 3;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        public int IsGooglePlayServicesAvailable(Context context) => default;
        public bool IsUserResolvableError(int errorCode) => default;
    }
}

namespace Android.Gms.Ads
{
    public class AdRequest : Java.Lang.Object
    {
        public const int ErrorCodeInternalError = 0, ErrorCodeInvalidRequest = 1, ErrorCodeNetworkError = 2, ErrorCodeNoFill = 3;
    }

    public class AdError : Java.Lang.Object
    {
        public int Code { get; protected set; }
        public string Message { get; protected set; }
    }

    public class LoadAdError : AdError
    {
    }

    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClicked() { }
        public virtual void OnAdClosed() { }
        public virtual void OnAdFailedToLoad(LoadAdError loadAdError) { }
        public virtual void OnAdImpression() { }
        public virtual void OnAdLoaded() { }
        public virtual void OnAdOpened() { }
    }

    public class AdLoader : Java.Lang.Object
    {
        public void LoadAd(AdManagerAdRequest adRequest) { }

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context, string adUnitId) { }
            public Builder WithAdListener(AdListener listener) => this;
            public Builder ForCustomFormatAd(string customFormatId, NativeAd.INativeCustomFormatAdOnCustomFormatAdLoadedListener loadedListener, NativeAd.INativeCustomFormatAdOnCustomClickListener clickListener) => this;
            public AdLoader Build() => new AdLoader();
        }
    }
}

namespace Android.Gms.Ads.AdManager
{
    public class AdManagerAdRequest : Java.Lang.Object
    {
        public string PublisherProvidedId { get; private set; }
        public IDictionary<string, string> CustomTargeting { get; } = new Dictionary<string, string>();

        public class Builder : Java.Lang.Object
        {
            readonly AdManagerAdRequest _request = new AdManagerAdRequest();
            public Builder SetPublisherProvidedId(string id) { _request.PublisherProvidedId = id; return this; }
            public Builder AddCustomTargeting(string key, string value) { _request.CustomTargeting[key] = value; return this; }
            public AdManagerAdRequest Build() => _request;
        }
    }

    public class AdManagerAdView : Android.Views.ViewGroup
    {
        public AdManagerAdView(Context context) : base(context) { }
    }
}

namespace Android.Gms.Ads.NativeAd
{
    public abstract class NativeAd : Java.Lang.Object
    {
        public abstract class Image : Java.Lang.Object
        {
            public abstract Drawable Drawable { get; }
        }
    }

    public interface INativeCustomFormatAd : IJavaObject
    {
        string GetText(string assetName);
        NativeAd.Image GetImage(string assetName);
        void RecordImpression();
        void PerformClick(string assetName);
    }

    public interface INativeCustomFormatAdOnCustomFormatAdLoadedListener : IJavaObject
    {
        void OnCustomFormatAdLoaded(INativeCustomFormatAd ad);
    }

    public interface INativeCustomFormatAdOnCustomClickListener : IJavaObject
    {
        void OnCustomClick(INativeCustomFormatAd ad, string assetName);
    }
}

namespace Android.Gms.Ads.Initialization
{
    public enum AdapterStatusState
    {
        NotReady = 0,
        Ready = 1,
    }

    public interface IAdapterStatus : IJavaObject
    {
        AdapterStatusState InitializationState { get; }
    }

    public interface IInitializationStatus : IJavaObject
    {
        IDictionary<string, IAdapterStatus> AdapterStatusMap { get; }
    }

    public interface IOnInitializationCompleteListener : IJavaObject
    {
        void OnInitializationComplete(IInitializationStatus initializationStatus);
    }
}

namespace Google.Ads.Identifier
{
    public class AdvertisingIdClient : Java.Lang.Object
    {
        public static Info GetAdvertisingIdInfo(Context context) => default;

        public class Info : Java.Lang.Object
        {
            public string Id { get; }
            public bool IsLimitAdTrackingEnabled { get; }
        }
    }
}
