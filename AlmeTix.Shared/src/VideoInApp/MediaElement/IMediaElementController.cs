using AlmeTix.Shared.Core;
using System;
using Xamarin.CommunityToolkit.UI.Views;

namespace AlmeTix.Shared.VideoInApp.MediaElement
{
    /// <summary>
    /// State of a MediaElement that the native renderer reports back through the setters and On
    /// methods.
    /// </summary>
    public interface IMediaElementController
    {
        /// <summary>
        /// Buffering progress of the media
        /// </summary>
        double BufferingProgress { get; set; }

        /// <summary>
        /// Current state of the media element.
        /// </summary>
        MediaElementState CurrentState { get; set; }

        /// <summary>
        /// Duration of the media
        /// </summary>
        TimeSpan? Duration { get; set; }

        /// <summary>
        /// Current playing position of the media
        /// </summary>
        TimeSpan Position { get; set; }

        /// <summary>
        /// Video's height
        /// </summary>
        int VideoHeight { get; set; }

        /// <summary>
        /// Video's width
        /// </summary>
        int VideoWidth { get; set; }

        /// <summary>
        /// Volume, ranging from 0 (silence) to 1.0 (maximum volume).
        /// </summary>
        double Volume { get; set; }

        /// <summary>
        /// Event when media element has ended
        /// </summary>
        void OnMediaEnded();

        /// <summary>
        /// Event when media element has failed to playback
        /// </summary>
        void OnMediaFailed();

        /// <summary>
        /// Event from source to tell media element can start playing.
        /// </summary>
        void OnMediaOpened();

        /// <summary>
        /// Event that happens when seek operation is completed
        /// </summary>
        void OnSeekCompleted();

        /// <summary>
        /// Event that happens when media is restarted
        /// </summary>
        void OnMediaRestarted();
    }
}
