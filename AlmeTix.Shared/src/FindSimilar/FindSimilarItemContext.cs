/*
 * Holds one item's identity and referral source for find-similar. It checks the item's department
 * and category against app-configured lists, and starts a search by publishing a message on the
 * shared messenger hub.
 */
using System;
using System.Linq;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using TinyMessenger;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.FindSimilar
{
	public class FindSimilarItemContext : IFindSimilarItemContext
    {
        /// <summary>
        /// Resolved from the default container when the object is created, so the container must
        /// already hold an IAppValueProvider.
        /// </summary>
        private readonly IAppValueProvider _appValueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

        public string Department { get; set; } = string.Empty;
		public string Category { get; set; } = string.Empty;
		public FindSimilarReferralSource ReferralSource { get; }
		public string ItemCode { get; }
		public string ItemName { get; }
		public string ImageUrl { get; }

		public FindSimilarItemContext(FindSimilarReferralSource referralSource, string itemCode, string itemName, string imageUrl)
		{

			ReferralSource = referralSource;
			ItemCode = itemCode;
			ItemName = itemName;
			ImageUrl = imageUrl;
		}

        public void ExecuteFindSimilar(FindSimilarSize size = null)
		{
			Ioc.Default.GetRequiredService<ITinyMessengerHub>().PublishMessage(new FindSimilarMessage(ReferralSource, ItemCode, ImageUrl ?? "", size));
		}
		public bool IsDepartmentAndCategorySupported()
		{
			// Returns true only for a non-blank department found in the supported list and a
			// non-blank category absent from the excluded list, ignoring case; a blank category
			// alone yields false.
			if (!string.IsNullOrWhiteSpace(Department)
				&& !string.IsNullOrWhiteSpace(Category)
				&& _appValueProvider.FindSimilarSupportedDepartments.Any(s => s.Equals(Department, StringComparison.OrdinalIgnoreCase))
				&& !_appValueProvider.FindSimilarExcludedCategories.Any(s => s.Equals(Category, StringComparison.OrdinalIgnoreCase)))

			{
				return true;
			}

			return false;
		}
	}
}
