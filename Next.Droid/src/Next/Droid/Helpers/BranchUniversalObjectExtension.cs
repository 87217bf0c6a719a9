/*
 * Fills a Branch universal object with a product's details and turns it into a short share link.
 * GetBranchURLForProduct writes the title, image and item number into the object and marks it for
 * public indexing. It then passes the link properties built by GetBranchLinkProperties into
 * GetShortUrl. Those properties take their redirect URLs from the country of the client session
 * resolved from the container.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using IO.Branch.Indexing;
using IO.Branch.Referral.Util;

using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Helpers
{
    public static class BranchUniversalObjectExtension
    {
        public static string GetBranchURLForProduct(this BranchUniversalObject universalObject, Context context, string title, string imageUrl, string itemNumber)
        {
            universalObject.SetTitle(title);
            // The content description holds the item number rather than prose text.
            universalObject.SetContentDescription(itemNumber);
            universalObject.SetContentImageUrl(imageUrl);
            universalObject.SetContentIndexingMode(BranchUniversalObject.CONTENT_INDEX_MODE.Public);
            universalObject.SetLocalIndexMode(BranchUniversalObject.CONTENT_INDEX_MODE.Public);

            return universalObject.GetShortUrl(context, GetBranchLinkProperties(itemNumber));
        }

        private static LinkProperties GetBranchLinkProperties(string itemNumber)
        {
            var clientSession = Ioc.Default.GetRequiredService<IClientSession>();
            var linkProperties = new LinkProperties();
            // The canonical URL is the country's desktop URL plus a fragment made from the item
            // number with hyphens removed; for example "12-345" gives ".../#12345". With no
            // session or country the base is null and interpolates as empty, giving "/#12345".
            // itemNumber must not be null, since Replace is called on it.
            linkProperties.AddControlParameter("$canonical_url", $"{clientSession?.Country?.BranchAttributeDesktopUrl}/#{itemNumber.Replace("-","")}");
            linkProperties.AddControlParameter("$desktop_url", clientSession?.Country?.BranchAttributeDesktopUrl);
            linkProperties.AddControlParameter("$iphone_url", clientSession?.Country?.BranchAttributeiPhoneUrl);
            linkProperties.AddControlParameter("$android_url", clientSession?.Country?.BranchAttributeAndroidUrl);

            return linkProperties;
        }
    }
}
