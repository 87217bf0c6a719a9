using System.Text.RegularExpressions;
using Xunit;

namespace AlmeTix.Tests
{
    public class CountryTests
    {
        // The drawer's Country / Region (behind the toolbar's cog) opens the list with the current
        // country on top; choosing another restarts the app through the splash on it, and the next
        // start keeps it.
        [Fact]
        public void AnotherCountryChosenLaterRestartsTheAppOnIt()
        {
            var first = HostRun.Run("wait\ntap cogButton\ntap Country / Region\ntap United Arab Emirates\ntap CONFIRM\nwait\nquit");

            Assert.Equal(0, first.ExitCode);
            Assert.Matches(new Regex("row 1\\s+TextView #countryNameTextView \"United Kingdom\""), first.Output);
            Assert.Contains("== StartTabbedActivity", first.Output.Substring(first.Output.IndexOf("> tap CONFIRM")));
            Assert.Contains("[am] start SplashActivity", first.Errors.Substring(first.Errors.LastIndexOf("[am] start CountrySelectActivity")));

            var second = HostRun.Run("wait\ntap cogButton\ntap Country / Region\nquit", first.Data);

            Assert.Equal(0, second.ExitCode);
            Assert.Matches(new Regex("row 1\\s+TextView #countryNameTextView \"United Arab Emirates\""), second.Output);
        }
    }
}
