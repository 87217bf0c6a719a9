using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// A transparent overlay that reports a touch going down (Pressed) and coming up (Released).
    /// Forms reports a completed tap, so a tap raises Pressed and then Released at once.
    /// </summary>
    public class PressableView : BoxView
    {
        public event EventHandler Pressed;
        public event EventHandler Released;

        public PressableView()
        {
            Color = Color.Transparent;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) =>
            {
                Pressed?.Invoke(this, EventArgs.Empty);
                Released?.Invoke(this, EventArgs.Empty);
            };
            GestureRecognizers.Add(tap);
        }
    }
}
