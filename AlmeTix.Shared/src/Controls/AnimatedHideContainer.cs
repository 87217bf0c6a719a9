using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// Holds its content and slides it out of view (Hide) or back in (Show), collapsing to no
    /// height while hidden. Direction says which way it slides.
    /// </summary>
    public class AnimatedHideContainer : Grid
    {
        public static readonly BindableProperty DirectionProperty =
            BindableProperty.Create(nameof(Direction), typeof(AnimatedHideContainerDirection), typeof(AnimatedHideContainer), AnimatedHideContainerDirection.BottomUp);

        public AnimatedHideContainerDirection Direction
        {
            get => (AnimatedHideContainerDirection)GetValue(DirectionProperty);
            set => SetValue(DirectionProperty, value);
        }

        public AnimatedHideContainerState State { get; private set; } = AnimatedHideContainerState.Open;

        public uint Duration { get; set; } = 250;

        /// <summary>
        /// Slides the content out, then collapses the container and runs onHidden.
        /// </summary>
        public async void Hide(Action onHidden = null)
        {
            if (State == AnimatedHideContainerState.Closed)
            {
                onHidden?.Invoke();
                return;
            }

            State = AnimatedHideContainerState.Closed;
            var offset = Direction == AnimatedHideContainerDirection.BottomUp ? -Height : Height;
            await Task.WhenAll(this.TranslateTo(0, offset, Duration, Easing.CubicIn), this.FadeTo(0, Duration));
            HeightRequest = 0;
            onHidden?.Invoke();
        }

        /// <summary>
        /// Restores the container's height and slides the content back in.
        /// </summary>
        public async void Show(Action onShown = null)
        {
            if (State == AnimatedHideContainerState.Open)
            {
                onShown?.Invoke();
                return;
            }

            State = AnimatedHideContainerState.Open;
            HeightRequest = -1;
            await Task.WhenAll(this.TranslateTo(0, 0, Duration, Easing.CubicOut), this.FadeTo(1, Duration));
            onShown?.Invoke();
        }
    }

    /// <summary>
    /// Whether an animated hide container is shown or hidden.
    /// </summary>
    public enum AnimatedHideContainerState
    {
        Open,
        Closed
    }

    /// <summary>
    /// Which way the container slides when it hides.
    /// </summary>
    public enum AnimatedHideContainerDirection
    {
        BottomUp,
        TopDown
    }
}
