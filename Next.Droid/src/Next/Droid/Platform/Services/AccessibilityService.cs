/*
 * Reports a screen reader as on only when accessibility and touch exploration are both enabled; a
 * missing AccessibilityManager gives false.
 */
using Android.App;
using Android.Views.Accessibility;
using AlmeTix.Shared.PlatformServices;

namespace Next.Droid.Platform.Services
{
    public class AccessibilityService : IAccessibilityService
    {
        public bool IsScreenReaderEnabled
        {
            get
            {
                AccessibilityManager accessibilityManager = AccessibilityManager.FromContext(Application.Context);
                return accessibilityManager != null ? accessibilityManager.IsEnabled && accessibilityManager.IsTouchExplorationEnabled : false;
            }
        }
    }
}
