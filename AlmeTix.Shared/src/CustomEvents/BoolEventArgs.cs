using System;

namespace AlmeTix.Shared.CustomEvents
{
    /// <summary>
    /// An event that carries one true/false value, e.g. whether a web view can go back.
    /// </summary>
    public class BoolEventArgs : EventArgs
    {
        public BoolEventArgs(bool value)
        {
            Value = value;
        }

        public bool Value { get; }
    }
}
