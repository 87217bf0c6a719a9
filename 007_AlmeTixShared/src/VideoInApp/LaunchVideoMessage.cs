using TinyMessenger;

namespace AlmeTix.Shared.VideoInApp
{
    /// <summary>
    /// Asks the app to play a product video.
    /// </summary>
    public class LaunchVideoMessage : ITinyMessage
    {
        public LaunchVideoMessage(string videoUrl)
        {
            VideoUrl = videoUrl;
        }

        public object Sender { get; }

        public string VideoUrl { get; }
    }
}
