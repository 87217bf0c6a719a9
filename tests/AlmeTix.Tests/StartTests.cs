using Xunit;

namespace AlmeTix.Tests
{
    public class StartTests
    {
        // A device whose region the shop does not serve starts at the country list; choosing a
        // country leads through the splash to the tabbed start screen on its home tab, and the
        // next start skips the list for the stored country.
        [Fact]
        public void ChoosingACountryOpensTheHomeTabAndTheNextStartSkipsTheList()
        {
            var first = HostRun.Run("tap United Kingdom\ntap CONFIRM\nwait\nquit", args: new[] { "--locale", "fr-FR" });

            Assert.Equal(0, first.ExitCode);
            Assert.Contains("== CountrySelectActivity", first.Output);
            Assert.Contains("\"USA\"", first.Output);
            var home = first.Output.Substring(first.Output.LastIndexOf("== StartTabbedActivity"));
            Assert.Contains("HomepagePage", home);
            Assert.Contains("item \"Home\"", home);
            Assert.Contains("\"WOMEN\"", home);

            var second = HostRun.Run("quit", first.Data, new[] { "--locale", "fr-FR" });

            Assert.Equal(0, second.ExitCode);
            Assert.DoesNotContain("== CountrySelectActivity", second.Output);
            Assert.Contains("== StartTabbedActivity", second.Output);
        }
    }
}
