/*
 * Exposes a chosen string as a view's resource id name in its accessibility node info, through a
 * delegate and an extension method that installs it.
 */
using Android.OS;
using AndroidX.Core.View;
using AndroidX.Core.View.Accessibility;

namespace AlmeTix.Android.Controls
{
    public class IdAccessibilityDelegate : AccessibilityDelegateCompat
    {
        private readonly string _id;
        public IdAccessibilityDelegate(string id)
            => _id = id;

        public override void OnInitializeAccessibilityNodeInfo(global::Android.Views.View host, AccessibilityNodeInfoCompat info)
        {
            base.OnInitializeAccessibilityNodeInfo(host, info);
            // Builds names of the form package:id/name; for example, id "buy_button" in package
            // "my.app" gives "my.app:id/buy_button".
            info.ViewIdResourceName = host.Context.PackageName+":id/"+_id;
        }
    }

    public static class ViewIdExtensions
    {
        public static void SetViewIdResourceName(this global::Android.Views.View view, string id)
        {
            // A blank id keeps the view's current accessibility delegate; any other id installs a
            // new delegate in its place.
            if (string.IsNullOrWhiteSpace(id))
            {
                return;
            }

            ViewCompat.SetAccessibilityDelegate(view, new IdAccessibilityDelegate(id));
        }
    }
}
