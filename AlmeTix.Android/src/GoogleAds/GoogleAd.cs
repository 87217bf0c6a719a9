/*
 * Wraps an Ad Manager custom-format native ad behind the shared IGoogleAd interface, reading each
 * value from the ad's named text and image assets on every access rather than caching it. When a
 * load fails, the request builds one with a null ad and an error message. The asset-backed members
 * depend on the wrapped ad, so they are meant for instances built from a successful load.
 */
using Android.Gms.Ads;
using Android.Gms.Ads.AdManager;
using Android.Gms.Ads.NativeAd;
using Android.Graphics.Drawables;
using Android.Runtime;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.GoogleAds;
using Xamarin.Forms;

namespace AlmeTix.Android.GoogleAds
{
    public class GoogleAd : IGoogleAd
    {
        private readonly INativeCustomFormatAd _nativeCustomFormatAd;
        public string AdUnitId { get; }

        public GoogleAdPosition Position
        {
            get
            {
                // The TryParse result is ignored, so a missing or unrecognised text leaves the
                // enum's default value.
                System.Enum.TryParse(_nativeCustomFormatAd.GetText("AdPosition"), out GoogleAdPosition googleAdPosition);
                return googleAdPosition;
            }
        }

        /// <summary>
        /// The size is the image drawable's intrinsic width and height, and the asset is looked up
        /// once for each dimension.
        /// </summary>
        public Size Size => new Size(GetImage().IntrinsicWidth, GetImage().IntrinsicHeight);

        public string ImpressionUrl =>
            _nativeCustomFormatAd.GetText("ImpressionReportUrl");

        public string ClickUrl =>
            _nativeCustomFormatAd.GetText("ClickReportUrl");

        public string DeepLinkUrl =>
            _nativeCustomFormatAd.GetText("DeepLink");

        public string LoadFailedErrorMessage { get; }
        public string AppDepartmentCode { get; }

        public GoogleAd(string adUnitId, INativeCustomFormatAd nativeCustomFormatAd, string appDepartmentCode = null, string loadFailedErrorMessage = null)
        {
            AdUnitId = adUnitId;
            _nativeCustomFormatAd = nativeCustomFormatAd;
            AppDepartmentCode = appDepartmentCode;
            LoadFailedErrorMessage = loadFailedErrorMessage;
        }

        public Drawable GetImage()
        {
            return _nativeCustomFormatAd.GetImage("image").Drawable;
        }

        public void RecordImpression()
        {
            _nativeCustomFormatAd.RecordImpression();
        }

        public void PerformClick()
        {
            // The click is reported against the same "image" asset key that GetImage reads.
            _nativeCustomFormatAd.PerformClick("image");
        }
    }
}
