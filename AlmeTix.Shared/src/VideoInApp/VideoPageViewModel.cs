using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.VideoInApp
{
    /// <summary>
    /// A video played over the current screen (VideoPage); closing asks the host, through its
    /// listener, to close the page.
    /// </summary>
    public class VideoPageViewModel : BaseViewModel, IHasTitle
    {
        public VideoPageViewModel()
        {
            CloseCommand = new RelayCommand(() => VideoPageListener?.CloseVideoPage());
        }

        public VideoPageViewModel(string videoUrl) : this()
        {
            VideoUrl = videoUrl;
        }

        public string Title => string.Empty;

        public string VideoUrl { get; }

        public IVideoPageListener VideoPageListener { get; set; }

        public ICommand CloseCommand { get; }
    }
}
