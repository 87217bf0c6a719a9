using System.Collections.Generic;

namespace AlmeTix.Shared.Models.International
{
    /// <summary>
    /// The notification onboarding screen's copy for one language.
    /// </summary>
    public class Onboarding
    {
        public string OnboardingBannerImageUrl { get; set; }
        public string OnboardingTitle { get; set; }
        public string OnboardingLeadingText { get; set; }
        public string OnboardingTrailingText { get; set; }
        public List<OnboardingBenefit> OnboardingBenefitsList { get; set; } = new List<OnboardingBenefit>();
    }

    public class OnboardingBenefit
    {
        public OnboardingBenefit(string imageUrl, string text)
        {
            ImageUrl = imageUrl;
            Text = text;
        }

        public string ImageUrl { get; }
        public string Text { get; }
    }
}
