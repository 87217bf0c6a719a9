/*
 * Image view that loads a banner from a URI with Glide, crops it to fill its bounds, and raises
 * ContentLoadCompleted when each load attempt ends. LoadBanner runs on the UI thread of the
 * current activity and clears the old image. A blank URI finishes at once. Otherwise it starts a
 * Glide request whose listener is this view, and both success and failure raise the same event.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;
using System;

namespace AlmeTix.Android.Controls
{
    public class BannerView : ImageView, IRequestListener
    {
        public event EventHandler ContentLoadCompleted;

        /// <summary>
        /// True when a drawable is set and, for a bitmap drawable, its bitmap exists; any other
        /// drawable type counts as content.
        /// </summary>
        public bool HasContent => Drawable != null && (!(Drawable is BitmapDrawable bitmapDr) || bitmapDr.Bitmap != null);

        protected BannerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            // Every constructor applies the same center-crop and bound-adjusting settings, so
            // views made from code, XML or a Java handle look alike.
            SetScaleType(ScaleType.CenterCrop);
            SetAdjustViewBounds(true);
        }

        public BannerView(Context context) : base(context)
        {
            SetScaleType(ScaleType.CenterCrop);
            SetAdjustViewBounds(true);
        }

        public BannerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetScaleType(ScaleType.CenterCrop);
            SetAdjustViewBounds(true);
        }

        public void LoadBanner(string imageUri)
        {
            var activity = Xamarin.Essentials.Platform.CurrentActivity;

            activity.RunOnUiThread(() =>
            {
                ClearImage();

                // A null or blank URI leaves the view empty and still raises the completion event,
                // so listeners never wait for a load that does not start.
                if (string.IsNullOrWhiteSpace(imageUri))
                {
                    ContentLoadCompleted?.Invoke(this, EventArgs.Empty);
                    return;
                }

                Glide.With(activity)
                    .Load(global::Android.Net.Uri.Parse(imageUri))
                    .Listener(this)
                    .Into(this);
            });
        }

        /// <summary>
        /// Returning false lets Glide go on and place the image into this view; the event is raised
        /// before that happens.
        /// </summary>
        public bool OnResourceReady(Java.Lang.Object p0, Java.Lang.Object p1, ITarget p2, DataSource p3, bool p4)
        {
            this.ContentLoadCompleted?.Invoke(this, EventArgs.Empty);
            return false;
        }

        /// <summary>
        /// Failure raises the same event as success, so the event only tells callers that loading
        /// ended; HasContent tells the two apart.
        /// </summary>
        public bool OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3)
        {
            this.ContentLoadCompleted?.Invoke(this, EventArgs.Empty);
            return false;
        }

        private void ClearImage()
        {
            SetImageDrawable(null);
        }
    }
}
