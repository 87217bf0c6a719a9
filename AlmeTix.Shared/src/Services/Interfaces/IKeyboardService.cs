/*
 * Exposes whether the keyboard is shown and raises events before and after its height changes.
 */
using System;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IKeyboardService
    {
        event EventHandler<KeyboardHeightChangeEventArgs> KeyboardHeightWillChange;
        event EventHandler<KeyboardHeightChangeEventArgs> KeyboardHeightDidChange;
        bool IsCurrentlyShown { get; }
    }
}
