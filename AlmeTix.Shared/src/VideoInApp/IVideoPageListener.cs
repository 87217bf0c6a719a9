/*
 * Single callback that asks the video page to close.
 */
namespace AlmeTix.Shared.VideoInApp
{
    public interface IVideoPageListener
    {
        void CloseVideoPage();
    }
}
