/*
 * Reports on-screen keyboard visibility and height for the current activity. It hooks a
 * RootViewInsetsCallback onto the activity's content view, and that callback writes
 * IsCurrentlyShown and raises KeyboardHeightDidChange through this service's invoke methods.
 */
using System;
using AndroidX.Core.Graphics;
using AndroidX.Core.View;
using AlmeTix.Android.Services;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Essentials;

namespace AlmeTix.Android.Services;

public class KeyboardService : IKeyboardService
{
    public event EventHandler<KeyboardHeightChangeEventArgs> KeyboardHeightWillChange;
    public event EventHandler<KeyboardHeightChangeEventArgs> KeyboardHeightDidChange;

    public bool IsCurrentlyShown { get; set; } = false;

    public KeyboardService()
    {
        // Platform.CurrentActivity must be set at construction time, and only that activity's
        // content view is watched.
        SubscribeEvents();
    }

    void SubscribeEvents()
    {
        var content = Platform.CurrentActivity.FindViewById(global::Android.Resource.Id.Content);

        var rootInsetsCallbak = new RootViewInsetsCallback(WindowInsetsAnimationCompat.Callback.DispatchModeContinueOnSubtree)
        {
            KeyboardService = this
        };

        // One callback object receives both plain inset changes, which update visibility, and
        // keyboard animation frames, which also carry the height.
        ViewCompat.SetOnApplyWindowInsetsListener(content, rootInsetsCallbak);
        ViewCompat.SetWindowInsetsAnimationCallback(content, rootInsetsCallbak);

    }

    public void InvokeKeyboardHeightWillChange(double keyboardHeight)
    {
        KeyboardHeightWillChange?.Invoke(this, new KeyboardHeightChangeEventArgs { KeyboardHeight = keyboardHeight });
    }

    public void InvokeKeyboardHeightDidChange(double keyboardHeight)
    {
        KeyboardHeightDidChange?.Invoke(this, new KeyboardHeightChangeEventArgs { KeyboardHeight = keyboardHeight });
    }
}
