// Stand-in for the PhotoView binding (ImageViews.Photo): pinch-zoom attacher for an ImageView, as the
// product image zoom screen calls it. Pinch gestures are not here; taps report where on the photo they
// landed, and scale changes go to the listener and the ScaleChange event.
using System;
using Android.Views;
using Android.Widget;

namespace ImageViews.Photo
{
    public interface IOnPhotoTapListener { void OnPhotoTap(ImageView view, float x, float y); }

    public interface IOnScaleChangedListener { void OnScaleChange(float scaleFactor, float focusX, float focusY); }

    public class ScaleChangedEventArgs : EventArgs
    {
        public ScaleChangedEventArgs(float scaleFactor, float focusX, float focusY) { ScaleFactor = scaleFactor; FocusX = focusX; FocusY = focusY; }
        public float ScaleFactor { get; }
        public float FocusX { get; }
        public float FocusY { get; }
    }

    public class PhotoViewAttacher : Java.Lang.Object
    {
        readonly ImageView imageView;
        IOnPhotoTapListener photoTapListener;
        IOnScaleChangedListener scaleChangeListener;
        float scale = 1f;

        public PhotoViewAttacher(ImageView imageView)
        {
            this.imageView = imageView;
            imageView.Touch += OnTouch;
        }

        public event EventHandler<ScaleChangedEventArgs> ScaleChange;

        public float MinimumScale { get; set; } = 1f;
        public float MaximumScale { get; set; } = 3f;

        public float Scale
        {
            get => scale;
            set => SetScale(value, imageView.Width / 2f, imageView.Height / 2f);
        }

        public void SetScale(float value, float focusX, float focusY)
        {
            var next = Math.Clamp(value, MinimumScale, MaximumScale);
            if (next == scale) return;
            var factor = next / scale;
            scale = next;
            scaleChangeListener?.OnScaleChange(factor, focusX, focusY);
            ScaleChange?.Invoke(this, new ScaleChangedEventArgs(factor, focusX, focusY));
        }

        public void SetScaleType(ImageView.ScaleType scaleType) => imageView.SetScaleType(scaleType);
        public void SetOnPhotoTapListener(IOnPhotoTapListener listener) => photoTapListener = listener;
        public void SetOnScaleChangeListener(IOnScaleChangedListener listener) => scaleChangeListener = listener;

        /// <summary>Called after the drawable changes: the new photo starts unzoomed.</summary>
        public void Update() => scale = MinimumScale;

        void OnTouch(object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action != MotionEventActions.Up || imageView.Width <= 0 || imageView.Height <= 0) return;
            photoTapListener?.OnPhotoTap(imageView, e.Event.GetX() / imageView.Width, e.Event.GetY() / imageView.Height);
        }
    }
}
