using AlmeTix.Android.Providers;
using AlmeTix.Shared.Services;
using Xunit;

namespace AlmeTix.Tests
{
    public class CampaignDetailsExtractorTests
    {
        // The deep-link handler reads the source, medium, campaign and click-id type of every link.
        [Theory]
        [InlineData("https://www.store-uk.example/shop/women", "", "", "")]
        [InlineData("https://www.store-uk.example/shop/women?utm_source=mail&utm_campaign=spring&fbclid=x1&gclid=y2", "mail", "spring", "gclid")]
        public void EveryLinkGivesItsCampaignKeysEmptyWhenAbsent(string url, string source, string campaign, string clickIdType)
        {
            var attributes = new CampaignDetailsExtractor(new FirebaseStrings()).GetCampaignDetailsAttributes(url);

            Assert.Equal(source, attributes["source"]);
            Assert.Equal("", attributes["medium"]);
            Assert.Equal(campaign, attributes["campaign"]);
            Assert.Equal(clickIdType, attributes["aclid"]);
        }
    }
}
