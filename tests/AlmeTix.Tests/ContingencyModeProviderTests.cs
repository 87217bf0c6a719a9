using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Enumerations;
using TelmeZo.Services;
using TinyMessenger;
using Xunit;

namespace AlmeTix.Tests
{
    public class ContingencyModeProviderTests
    {
        [Fact]
        public void AForcedStateHoldsUntilRemovedThenTheConnectionDecidesAgain()
        {
            var provider = new ContingencyModeProvider(new Essentials(), null, new TinyMessengerHub());
            var online = provider.State;

            provider.ForceState(ContingencyState.FullOutage);
            Assert.Equal(ContingencyState.FullOutage, provider.State);

            provider.RemoveForcedState();
            Assert.Equal(online, provider.State);
            Assert.NotEqual(ContingencyState.NoInternet, online);
        }
    }
}
