using Xamarin.Forms;

namespace AlmeTix.Shared.VideoInApp
{
    /// <summary>
    /// Plays the view model's video full screen, with a close button over it.
    /// </summary>
    public class VideoPage : ContentPage
    {
        public VideoPage()
        {
            BackgroundColor = Color.Black;
            var video = new WebView();
            video.SetBinding(WebView.SourceProperty, nameof(VideoPageViewModel.VideoUrl));
            var close = new Button { Text = "✕", TextColor = Color.White, BackgroundColor = Color.Transparent, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start };
            close.SetBinding(Button.CommandProperty, nameof(VideoPageViewModel.CloseCommand));
            AutomationProperties.SetName(close, "Close");
            Content = new Grid { Children = { video, close } };
        }
    }
}
