using System;
using System.Collections.Generic;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsContent.Service;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.CmsStorefront.Analytics;
using AlmeTix.Shared.CmsStorefront.MultiTeaser;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using static AlmeTix.Tests.CollectInStoreViewModelTests;

namespace AlmeTix.Tests
{
    public class CmsStorefrontViewModelFactoryTests
    {
        [Fact]
        public void ATeaserModuleBecomesAMultiTeaserWhoseTappedItemLinkIsHandledForItsPage()
        {
            var handled = new List<string>();
            var webActions = Fake<ICmsWebActionService>((name, args) => { handled.Add($"{args[0]} {args[1]}"); return null; });
            var factory = new CmsStorefrontViewModelFactory(new ServiceCollection().BuildServiceProvider(),
                new CmsStorefrontActionService(webActions, Fake<ICmsStorefrontAnalytics>()));
            var context = new CmsContentContext(new CmsContentSource("root"), CmsContentRequestSource.Component);
            var item = new CmsModuleItem("{}", "1", "https://www.example.com/shop/women", CmsModuleItemStyle.Default);
            var teaser = new CmsMultiTeaserModule(context, "{}", "m1", 2, false, 1, "16,0", "8", null, null, -1, -1, null, null, null,
                "New in", null, new List<CmsModuleItem> { item }, null);

            var viewModel = Assert.IsType<MultiTeaserViewModel>(factory.CreateViewModel(teaser));
            viewModel.ItemTappedCommand.Execute(item);

            Assert.Equal(16, viewModel.Margin.Left);
            Assert.Equal(8, viewModel.HorizontalSpacing);
            Assert.Equal(new[] { "https://www.example.com/shop/women Component" }, handled);
            Assert.Null(factory.CreateViewModel(new CmsModule(context, "{}", "t1", CmsModuleType.Text, null, null, null, null, null)));
        }
    }
}
