/*
 * Builds a Branch deep link for a product. It returns an empty string unless the item number,
 * title and image URL are all non-empty.
 */
using IO.Branch.Indexing;
using IO.Branch.Referral;
using Next.Droid.Helpers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure.Branch;
using AlmeTix.Shared.Models;

namespace Next.Droid.Platform.Infrastructure
{
    public class BranchLinkCreator : IBranchLinkCreator
    {
        private readonly IStringProvider _stringProvider;


        public BranchLinkCreator(IStringProvider stringProvider)
        {
            _stringProvider = stringProvider;
        }

        public string CreateBranchLink(string itemNumber, string title, string imageUrl)
        {
            if (!string.IsNullOrEmpty(itemNumber) && !string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(imageUrl))
            {
                // The canonical URL uses the item number after RemoveDashesInItemCode, while the
                // product link call below still gets the item number as passed in.
                var buo = new BranchUniversalObject()
                    .SetCanonicalUrl(_stringProvider.GetBranchUrl(itemNumber.RemoveDashesInItemCode()));
                return buo.GetBranchURLForProduct(Android.App.Application.Context, title, imageUrl, itemNumber);
            }
            return string.Empty;
        }
    }
    

}
