using Xunit;

namespace AlmeTix.Tests
{
    public class SettingsTests
    {
        // The drawer (behind the toolbar's cog) offers App Settings; a switch changed there is
        // stored, Done restarts the app through the splash, and the next start shows it still on.
        [Fact]
        public void AChangedSettingIsKeptAcrossARestart()
        {
            var first = HostRun.Run("wait\ntap cogButton\ntap App Settings\ntap Keep me logged in\ntap Done\nwait\nquit");

            Assert.Equal(0, first.ExitCode);
            var settings = first.Output.Substring(first.Output.IndexOf("> tap App Settings"));
            Assert.Contains("== SettingsActivity", settings);
            Assert.Contains("Switch #android:title \"Keep me logged in\"\n", settings);
            Assert.Contains("Switch #android:title \"Keep me logged in\" checked", settings);
            Assert.Contains("== StartTabbedActivity", first.Output.Substring(first.Output.IndexOf("> tap Done")));
            Assert.Contains("[am] finish SettingsActivity", first.Errors);
            Assert.Contains("[am] start SplashActivity", first.Errors.Substring(first.Errors.IndexOf("[am] finish SettingsActivity")));

            var second = HostRun.Run("wait\ntap cogButton\ntap App Settings\nquit", first.Data);

            Assert.Equal(0, second.ExitCode);
            Assert.Contains("Switch #android:title \"Keep me logged in\" checked", second.Output);
        }
    }
}
