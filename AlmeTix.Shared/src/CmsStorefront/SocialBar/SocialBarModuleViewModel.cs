using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Homepage.SocialBar;
using AlmeTix.Shared.Models.SocialMedia;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.SocialBar
{
    /// <summary>
    /// The storefront's social bar module: a button for each social media link of the current
    /// country, with the icon of the screen's density (3x, then 2x, then the base image). A tap
    /// opens the link and is reported as a "social_links" event.
    /// </summary>
    public class SocialBarModuleViewModel : ISocialBarControl, ICmsStorefrontViewModel
    {
        private readonly IAnalyticsService _analyticsService;

        public SocialBarModuleViewModel(IClientSession clientSession, IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
            var density = DeviceDisplay.MainDisplayInfo.Density;
            SocialButtons = (clientSession.Country?.SocialMediaLinks ?? new List<SocialMediaLink>())
                .Select(link => new SocialBarButton(link.Platform, link.Url, GetImageUrl(link, density)))
                .ToList();
            SocialButtonTappedCommand = new Command<SocialBarButton>(SocialButtonTapped);
        }

        public IReadOnlyList<SocialBarButton> SocialButtons { get; }

        public ICommand SocialButtonTappedCommand { get; }

        private static string GetImageUrl(SocialMediaLink link, double density)
        {
            if (density >= 3 && !string.IsNullOrEmpty(link.ImageUrlTripleDensity))
            {
                return link.ImageUrlTripleDensity;
            }

            if (density >= 2 && !string.IsNullOrEmpty(link.ImageUrlDoubleDensity))
            {
                return link.ImageUrlDoubleDensity;
            }

            return link.ImageUrl ?? string.Empty;
        }

        private void SocialButtonTapped(SocialBarButton button)
        {
            if (string.IsNullOrEmpty(button?.Url))
            {
                return;
            }

            Launcher.OpenAsync(button.Url).FireAndForget();
            _analyticsService.SendEventToFirebase("social", "social_links", button.Platform.ToString());
        }
    }
}
