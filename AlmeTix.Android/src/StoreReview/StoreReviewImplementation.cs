using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Extensions;
using AlmeTix.Android.Constants;
using AlmeTix.Shared.StoreReview;
using Xamarin.Google.Android.Play.Core.Review;
using Xamarin.Google.Android.Play.Core.Review.Testing;
using Platform = Xamarin.Essentials.Platform;

namespace AlmeTix.Android.StoreReview
{
    /// <summary>
    /// The Play store's listing and review pages (the store app where there is one, else the web
    /// store), and the in-app review prompt, faked in test mode.
    /// </summary>
    public class StoreReviewImplementation : IStoreReview
    {
        public void OpenStoreListing(string appId) => OpenStore(appId, string.Empty);

        public void OpenStoreReviewPage(string appId) => OpenStore(appId, "&showAllReviews=true");

        public async Task RequestReview(bool testMode)
        {
            var activity = Platform.CurrentActivity;
            if (activity == null)
            {
                return;
            }

            var manager = testMode ? new FakeReviewManager(activity) : ReviewManagerFactory.Create(activity);
            var reviewInfo = (ReviewInfo)await manager.RequestReviewFlow();
            await manager.LaunchReviewFlow(activity, reviewInfo);
        }

        private static void OpenStore(string appId, string query)
        {
            try
            {
                StartView($"market://details?id={appId}{query}");
            }
            catch (ActivityNotFoundException)
            {
                StartView($"{General.PlayStoreLink}{appId}{query}");
            }
        }

        private static void StartView(string url)
        {
            var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url));
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
    }
}
