using Xunit;

namespace AlmeTix.Tests
{
    public class DeepLinkTests
    {
        const string Product = "https://www.store-uk.example/style/st101/101101";
        const string Search = "https://www.store-uk.example/search?w=dress";
        const string Category = "https://www.store-uk.example/shop/women-dresses";
        const string Unknown = "https://www.store-uk.example/nothing-here/xyz";

        // A link of the shop's site opens the app through the splash, which hands it to the start
        // screen: a product link opens its product page, a search link the results of its keyword,
        // a category link that listing; a link the parser does not know stays on the home tab.
        [Fact]
        public void SiteLinksOpenTheirScreens()
        {
            var run = HostRun.Run($"wait\nopen {Product}\nwait\nopen {Search}\nwait\nopen {Category}\nwait\nopen {Unknown}\nwait\nquit");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("[am] start SplashActivity " + Product, run.Errors);
            Assert.Contains("#productSummaryTitle \"Linen Midi Dress\"", Screen(run, Product));
            Assert.Contains("#tool_bar_title \"DRESS\"", Screen(run, Search));
            Assert.Contains("\"Floral Wrap Dress\"", Screen(run, Search));
            Assert.Contains("#tool_bar_title \"DRESSES\"", Screen(run, Category));
            Assert.Contains("\"Linen Midi Dress\"", Screen(run, Category));
            Assert.Contains("#home_fragment_native_homepage_view", Screen(run, Unknown));
        }

        // What the host printed once the app settled after opening the link.
        static string Screen(HostRun run, string link) =>
            run.After("wait", run.Output.IndexOf("> open " + link));
    }
}
