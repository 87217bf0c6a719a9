/*
 * Carries a find-similar request over the messenger hub with referral source, item code, image URL
 * and optional size; Sender is always null.
 */
using TinyMessenger;

namespace AlmeTix.Shared.FindSimilar
{
	public class FindSimilarMessage : ITinyMessage
	{
		public object Sender { get; }
		public FindSimilarReferralSource ReferralSource { get; }
		public string ItemCode { get; }
		public string ImageUrl { get; }
		public FindSimilarSize Size { get; }

		public FindSimilarMessage(FindSimilarReferralSource referralSource, string itemCode, string imageUrl, FindSimilarSize size = null)
		{
			Sender = null;
			ReferralSource = referralSource;
			ItemCode = itemCode;
			ImageUrl = imageUrl;
			Size = size;
		}
	}
}
