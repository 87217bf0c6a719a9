/*
 * Adapts a caller-supplied delegate to IVideoPageListener, so CloseVideoPage runs that delegate,
 * or does nothing when it is null.
 */
using System;
using AlmeTix.Shared.VideoInApp;

namespace AlmeTix.Android.VideoInApp
{
    public class VideoPageListener : IVideoPageListener
    {
        private readonly Action _closeAction;

        public VideoPageListener(Action closeAction)
        {
            _closeAction = closeAction;
        }

        public void CloseVideoPage()
        {
            _closeAction?.Invoke();
        }
    }
}
