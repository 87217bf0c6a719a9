/*
 * Describes one ad as the rest of the app sees it: its unit id, position and size, the impression,
 * click and deep link URLs, a department code and a load failure message, plus RecordImpression
 * and PerformClick.
 */
using AlmeTix.Shared.Enumerations;
using Xamarin.Forms;

namespace AlmeTix.Shared.GoogleAds
{
    public interface IGoogleAd
    {
        string AdUnitId { get; }
        GoogleAdPosition Position { get; }
        Size Size { get; }
        string ImpressionUrl { get; }
        string ClickUrl { get; }
        string DeepLinkUrl { get; }
        void RecordImpression();
        void PerformClick();
        string AppDepartmentCode { get; }
        string LoadFailedErrorMessage { get; }
    }
}
