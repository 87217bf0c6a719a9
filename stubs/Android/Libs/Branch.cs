// Stand-in for the Branch Xamarin SDK's Android entry point (BranchAndroid) and the Branch Android binding (IO.Branch.*): the session opens without a referring link, as a plain app launch does; there is no Branch service here to resolve or shorten links.
// The SDK calls back once its open request to Branch's service has come back; the stand-in answers on the main thread after such a round trip (OpenRequestMilliseconds), not at once.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace BranchXamarinSDK
{
    public class BranchAndroid : Branch
    {
        BranchAndroid() { }

        public static void Init(Context context, string branchKey, IBranchBUOSessionInterface callback)
        {
            var instance = new BranchAndroid { BranchKey = branchKey };
            branch = instance;
            instance.InitSession(callback);
        }

        public string BranchKey { get; private set; }

        const long OpenRequestMilliseconds = 1000;

        public void InitSession(IBranchBUOSessionInterface callback)
        {
            lastReferringLinkProperties = new BranchLinkProperties();
            new Handler(Looper.MainLooper).PostDelayed(() => callback?.InitSessionComplete(new BranchUniversalObject(), lastReferringLinkProperties), OpenRequestMilliseconds);
        }
    }
}

namespace IO.Branch.Referral
{
    public class Branch : Java.Lang.Object
    {
    }
}

namespace IO.Branch.Referral.Util
{
    public class LinkProperties : Java.Lang.Object
    {
        public IDictionary<string, string> ControlParams { get; } = new Dictionary<string, string>();
        public LinkProperties AddControlParameter(string key, string value)
        {
            ControlParams[key] = value;
            return this;
        }
    }
}

namespace IO.Branch.Indexing
{
    public class BranchUniversalObject : Java.Lang.Object
    {
        public string CanonicalUrl { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }
        public string ImageUrl { get; private set; }
        public CONTENT_INDEX_MODE IndexMode { get; private set; } = CONTENT_INDEX_MODE.Public;
        public CONTENT_INDEX_MODE LocalIndexMode { get; private set; } = CONTENT_INDEX_MODE.Public;

        public BranchUniversalObject SetCanonicalUrl(string url) { CanonicalUrl = url; return this; }
        public BranchUniversalObject SetTitle(string title) { Title = title; return this; }
        public BranchUniversalObject SetContentDescription(string description) { Description = description; return this; }
        public BranchUniversalObject SetContentImageUrl(string imageUrl) { ImageUrl = imageUrl; return this; }
        public BranchUniversalObject SetContentIndexingMode(CONTENT_INDEX_MODE mode) { IndexMode = mode; return this; }
        public BranchUniversalObject SetLocalIndexMode(CONTENT_INDEX_MODE mode) { LocalIndexMode = mode; return this; }
        public string GetShortUrl(Context context, IO.Branch.Referral.Util.LinkProperties linkProperties) => default;

        public sealed class CONTENT_INDEX_MODE : Java.Lang.Object
        {
            public static readonly CONTENT_INDEX_MODE Public = new CONTENT_INDEX_MODE(), Private = new CONTENT_INDEX_MODE();
        }
    }
}
