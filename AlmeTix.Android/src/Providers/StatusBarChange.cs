using AndroidX.Core.View;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Essentials;

namespace AlmeTix.Android.Providers
{
    /// <summary>
    /// Switches the current activity's status bar between dark content (for light backgrounds)
    /// and light content.
    /// </summary>
    public class StatusBarChange : IStatusBarChange
    {
        public void SetStatusBarTitleColor(bool isDarkContent)
        {
            var window = Platform.CurrentActivity?.Window;
            if (window == null)
            {
                return;
            }

            WindowCompat.GetInsetsController(window, window.DecorView).AppearanceLightStatusBars = isDarkContent;
        }
    }
}
