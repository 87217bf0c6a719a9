// Stand-in for the Play In-App Review binding (Xamarin.Google.Android.Play.Review): there is no Play store here, so a launched review flow shows nothing; the flows launched are counted.
using Android.App;
using Android.Content;

namespace Xamarin.Google.Android.Play.Core.Review
{
    public class ReviewInfo : Java.Lang.Object { }

    public interface IReviewManager
    {
        global::Android.Gms.Tasks.Task RequestReviewFlow();
        global::Android.Gms.Tasks.Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo);
    }

    public static class ReviewManagerFactory
    {
        public static IReviewManager Create(Context context) => new Testing.FakeReviewManager(context);
    }
}

namespace Xamarin.Google.Android.Play.Core.Review.Testing
{
    public class FakeReviewManager : Java.Lang.Object, IReviewManager
    {
        public FakeReviewManager(Context context) { }

        public int LaunchedFlows { get; private set; }

        public global::Android.Gms.Tasks.Task RequestReviewFlow() => new global::Android.Gms.Tasks.Task(new ReviewInfo());

        public global::Android.Gms.Tasks.Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo)
        {
            LaunchedFlows++;
            return new global::Android.Gms.Tasks.Task(null);
        }
    }
}
