/*
 * Listens to window inset changes and keyboard (IME) animation frames on the root content view. It
 * forwards visibility and height to the KeyboardService assigned to it, which must be set before
 * any callback fires.
 */
using System.Collections.Generic;
using AndroidX.Core.Graphics;
using AndroidX.Core.View;

namespace AlmeTix.Android.Services;

public class RootViewInsetsCallback : WindowInsetsAnimationCompat.Callback, IOnApplyWindowInsetsListener
{
    public KeyboardService KeyboardService { get; set; }

    public RootViewInsetsCallback(int dispatchMode) : base(dispatchMode)
    {
    }

    public WindowInsetsCompat OnApplyWindowInsets(global::Android.Views.View v, WindowInsetsCompat insets)
    {
        bool imeVisible = insets.IsVisible(WindowInsetsCompat.Type.Ime());
        KeyboardService.IsCurrentlyShown = imeVisible;
        return insets;
    }

    public override WindowInsetsAnimationCompat.BoundsCompat OnStart(WindowInsetsAnimationCompat animation, WindowInsetsAnimationCompat.BoundsCompat bounds)
    {
        return base.OnStart(animation, bounds);
    }

    public override void OnPrepare(WindowInsetsAnimationCompat animation)
    {
        base.OnPrepare(animation);
    }

    public override WindowInsetsCompat OnProgress(WindowInsetsCompat insets, IList<WindowInsetsAnimationCompat> runningAnimations)
    {
        bool imeVisible = insets.IsVisible(WindowInsetsCompat.Type.Ime());
        Insets imeInsets = insets.GetInsets(WindowInsetsCompat.Type.Ime());
        Insets navBars = insets.GetInsets(WindowInsetsCompat.Type.NavigationBars());

        // The height excludes the navigation bar and is converted to dp. For example, an IME
        // bottom of 900 px over a 120 px navigation bar at density 3 gives (900 - 120) / 3 = 260.
        // If density is unavailable, the result is 1.
        float bottomWOInsets = System.Math.Max(0, imeInsets.Bottom - navBars.Bottom);
        float? density = global::Android.Content.Res.Resources.System?.DisplayMetrics?.Density;

        double keyboardHeight = bottomWOInsets / density ?? 1;
        KeyboardService.IsCurrentlyShown = imeVisible;
        // This runs on every animation frame, so KeyboardHeightDidChange fires repeatedly with
        // intermediate heights while the keyboard slides.
        KeyboardService.InvokeKeyboardHeightDidChange(keyboardHeight);

        return insets;
    }
}
