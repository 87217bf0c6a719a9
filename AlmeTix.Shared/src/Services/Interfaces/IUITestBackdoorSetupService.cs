using System.Collections.Generic;

namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// Provides methods of handling deeplinks in order to facilitate UI testing.
    /// </summary>
    public interface IUITestBackdoorService
    {
        /// <summary>
        /// Is this an automated UI Test.
        /// </summary>
        bool IsUITest { get; }
    }
    /// <summary>
    /// The setup side of the backdoor; only this interface lets callers write IsUITest, while
    /// consumers read it through IUITestBackdoorService.
    /// </summary>
    public interface IUITestBackdoorSetupService : IUITestBackdoorService
    {
        /// <summary>
        /// Is this an automated UI Test.
        /// </summary>
        new bool IsUITest { get; set; }

        /// <summary>
        /// Handles any deeplinks specified by the UI test that has launched the application.
        /// </summary>
        /// <param name="urlString">A string containing a URI request typically of the form <code>{scheme}://{host}{paths}{queries}</code>.</param>
        /// <returns>Whether the URI request was acted upon or not.</returns>
        bool HandleDeepLink(string urlString);

        /// <summary>
        /// Handles any launch arguments specified by the UI test that has launched the application.
        /// </summary>
        /// <param name="args">Collection of launch arguments.</param>
        void HandleLaunchArgs(IReadOnlyList<string> args);
        /// <summary>
        /// Overrides feature flags from a string supplied by the UI test.
        /// </summary>
        void OverrideFeatures(string featuresString);
    }
}
