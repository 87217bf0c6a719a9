using TelmeZo.Services;
using Xunit;

namespace AlmeTix.Tests
{
    public class FeatureServiceTests
    {
        [Fact]
        public void AnswersFromTheLoadedConfigurationWithLaunchDarklyAndOverridesOnTop()
        {
            var features = new FeatureService();
            features.UpdateFromConfig(new[] { "CheckOut", "Favourites", "BrariTra" }, new[] { "Favourites" });
            features.UpdateFromLaunchDarkly(new[] { "EpmPlp" }, new[] { "BrariTra" });

            Assert.True(features.IsFeatureActive("checkout"));
            Assert.False(features.IsFeatureActive("Favourites"));
            Assert.False(features.IsFeatureActive("BrariTra"));
            Assert.True(features.IsFeatureActive("EpmPlp"));
            Assert.False(features.IsFeatureActive("Unknown"));

            features.OverrideFeaturesAsync(new[] { "Favourites" }, new[] { "CheckOut" }).Wait();
            Assert.True(features.IsFeatureActive("Favourites"));
            Assert.False(features.IsFeatureActive("CheckOut"));
            Assert.True(features.IsOverridden("CheckOut"));

            features.ClearOverriddenFeaturesAsync().Wait();
            Assert.False(features.HasOverrides);
            Assert.True(features.IsFeatureActive("CheckOut"));
        }
    }
}
