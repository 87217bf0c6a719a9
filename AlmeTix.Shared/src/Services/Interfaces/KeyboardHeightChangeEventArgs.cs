using System;

namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// The on-screen keyboard's new height; 0 when it closes.
    /// </summary>
    public class KeyboardHeightChangeEventArgs : EventArgs
    {
        public double KeyboardHeight { get; set; }
    }
}
