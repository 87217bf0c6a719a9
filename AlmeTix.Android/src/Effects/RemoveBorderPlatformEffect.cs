/*
 * A Xamarin.Forms effect that removes the background of an entry's native edit text by clearing it
 * and setting it transparent. It handles the AppCompat and plain Forms edit text types; other
 * controls are left as they are, and detaching restores nothing.
 */
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportEffect(typeof(AlmeTix.Android.Effects.RemoveBorderPlatformEffect), "RemoveBorderPlatformEffect")]

namespace AlmeTix.Android.Effects
{
    public class RemoveBorderPlatformEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            if (Control is FormsAppCompatEditText view)
            {
                view.Background = null;
                view.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
            }
            else if (Control is FormsEditText formsEditText)
            {
                formsEditText.Background = null;
                formsEditText.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
            }
        }

        protected override void OnDetached()
        {
        }
    }
}
