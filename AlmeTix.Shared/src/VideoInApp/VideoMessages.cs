using TinyMessenger;

namespace AlmeTix.Shared.VideoInApp
{
    /// <summary>
    /// Asks the app to play a product video over the current screen.
    /// </summary>
    public class LaunchVideoMessage : ITinyMessage
    {
        public LaunchVideoMessage(string videoUrl)
        {
            VideoUrl = videoUrl;
        }

        public object Sender => null;

        public string VideoUrl { get; }
    }

    /// <summary>
    /// Tells the screen playing a video that it could not be played, with the alert to show.
    /// </summary>
    public class DisplayVideoErrorMessage : ITinyMessage
    {
        public DisplayVideoErrorMessage(string title, string message, string cancelTitle)
        {
            Title = title;
            Message = message;
            CancelTitle = cancelTitle;
        }

        public object Sender => null;

        public string Title { get; }

        public string Message { get; }

        public string CancelTitle { get; }
    }
}
