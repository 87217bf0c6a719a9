using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsContent.Filter;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsContent.Service;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Xunit;
using static AlmeTix.Tests.CollectInStoreViewModelTests;

namespace AlmeTix.Tests
{
    public class CmsContentContextTests
    {
        private const string Page = @"{ ""items"": [
            { ""type"": ""teaser"", ""contentId"": ""now"", ""teaserTitle"": ""New in"", ""target"": ""/shop/women"" },
            { ""type"": ""teaser"", ""contentId"": ""ended"", ""validTo"": ""2026-01-01T00:00:00Z"" },
            { ""type"": ""teaser"", ""contentId"": ""others"", ""masIds"": [ ""PH2_Z"" ] },
            { ""type"": ""multiTeaser"", ""contentId"": ""mine"", ""masIds"": [ ""PH1_Z"" ], ""items"": [ { ""type"": ""teaser"", ""contentId"": ""child"" } ] },
            { ""type"": ""unknown"", ""contentId"": ""skipped"" } ] }";

        [Fact]
        public async Task APageLoadsAsTheModulesShownNowToTheUsersSegments()
        {
            string requested = null;
            var api = Fake<IApiRequestHandler>((name, args) =>
            {
                if (name == nameof(IApiRequestHandler.AddQueryStringParameter))
                {
                    return $"{args[0]}?{args[1]}={args[2]}";
                }

                requested = (string)args[1];
                return Task.FromResult(new HttpResponseMessage { Content = new StringContent(Page) });
            });
            var segments = Fake<IManualAudienceSegmentSource>((name, args) => "ID=PH1_Z");
            var factory = new CmsContentContextFactory(new CmsContentService(api, Fake<IClientSession>()), new CmsModuleFilter(), segments, new FixedTime());

            var context = factory.CreateContext(new CmsContentSource("root"), CmsContentRequestSource.Component);
            var modules = await context.GetModulesAsync();

            Assert.True(context.Initialised);
            Assert.False(context.ServiceRequestError);
            Assert.EndsWith("pageId=root;?MASId=PH1_Z", requested);
            Assert.Equal(new[] { "now", "mine" }, modules.Select(module => module.ContentId));
            Assert.Equal("New in", modules[0].Items.Single().TeaserTitle);
            Assert.Equal("child", Assert.IsType<CmsMultiTeaserModule>(modules[1]).Items.Single().ContentId);
        }

        private class FixedTime : TimeProvider
        {
            public override DateTimeOffset GetUtcNow() => new DateTimeOffset(2026, 6, 1, 0, 0, 0, TimeSpan.Zero);
        }
    }
}
