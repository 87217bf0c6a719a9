/*
 * Styles a splash screen activity from a SplashViewControlStyle looked up by id: it sizes and
 * fills the logo image, sizes, fills and spins the spinner image, and colours the root view.
 * ApplyStyle does the lookup and calls the two image helpers. Each helper finds its ImageView by
 * resource id, sets its layout size from dip values, then calls SetScaledImage to load a named
 * drawable scaled to that size.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.App;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using Xamarin.Forms.Platform.Android;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public class AndroidSplashViewStyleApplicator : IAndroidSplashViewStyleApplicator
    {
        private readonly IControlStyleProvider _controlStyleProvider;

        private readonly IPixelDipConverterProvider _pixelDipConverterProvider;

        public AndroidSplashViewStyleApplicator(
            IControlStyleProvider controlStyleProvider,
            IPixelDipConverterProvider pixelDipConverterProvider)
        {
            _controlStyleProvider = controlStyleProvider;
            _pixelDipConverterProvider = pixelDipConverterProvider;
        }

        /// <summary>
        /// Returns without throwing when activity is null or no splash style exists for styleId.
        /// Each part is then applied only when its style value is present, and the background only
        /// when rootView is given.
        /// </summary>
        public void ApplyStyle(AppCompatActivity activity, string styleId, int logoImageResourceId, int spinnerImageResourceId, View rootView = null)
        {
            if (activity == null ||
                !(_controlStyleProvider.TryGetStyle(styleId, out SplashViewControlStyle style)))
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(style.LogoImageName))
            {
                SetLogoImage(activity, style, logoImageResourceId);
            }

            if (!string.IsNullOrWhiteSpace(style.SpinnerImageName))
            {
                SetSpinnerImage(activity, style, spinnerImageResourceId);
            }

            if (style.BackgroundColor is Xamarin.Forms.Color backgroundColor)
            {
                rootView?.SetBackgroundColor(backgroundColor.ToAndroid());
            }
        }

        private void SetLogoImage(AppCompatActivity activity, SplashViewControlStyle style, int logoImageResourceId)
        {
            ImageView imageView = activity.FindViewById<ImageView>(logoImageResourceId);
            // A missing view, or one without layout parameters yet, is skipped rather than failing
            // the whole splash.
            if (imageView?.LayoutParameters == null)
            {
                return;
            }

            string imageName = style.LogoImageName;

            // Unset dimensions fall back to 1 dip, which at density 3.0 is 3 px, so a style
            // without sizes gives a tiny image.
            int imageWidth = style.LogoImageWidth ?? 1;
            int imageHeight = style.LogoImageHeight ?? 1;
            int pixelImageWidth = _pixelDipConverterProvider.GetPixelFromDips(imageWidth);
            int pixelImageHeight = _pixelDipConverterProvider.GetPixelFromDips(imageHeight);

            // The layout size is set before the bitmap is loaded, and the bitmap is scaled to
            // exactly these pixel values.
            imageView.LayoutParameters.Height = pixelImageHeight;
            imageView.LayoutParameters.Width = pixelImageWidth;

            SetScaledImage(imageView, imageName, pixelImageWidth, pixelImageHeight);
        }

        private void SetSpinnerImage(AppCompatActivity activity, SplashViewControlStyle style, int spinnerImageResourceId)
        {
            ImageView imageView = activity.FindViewById<ImageView>(spinnerImageResourceId);
            if (imageView?.LayoutParameters == null)
            {
                return;
            }

            string imageName = style.SpinnerImageName;

            int imageWidth = style.SpinnerImageWidth ?? 1;
            int imageHeight = style.SpinnerImageHeight ?? 1;
            int pixelImageWidth = _pixelDipConverterProvider.GetPixelFromDips(imageWidth);
            int pixelImageHeight = _pixelDipConverterProvider.GetPixelFromDips(imageHeight);

            imageView.LayoutParameters.Height = pixelImageHeight;
            imageView.LayoutParameters.Width = pixelImageWidth;
            imageView.SetLayerType(LayerType.Hardware, null);

            SetScaledImage(imageView, imageName, pixelImageWidth, pixelImageHeight);

            imageView.SetLayerType(LayerType.Hardware, null);
            // Rotates one full turn about the view's centre (0.5 of its own width and height)
            // every 1000 ms at constant speed; RepeatCount -1 repeats without end.
            using var rotateAnimation = new RotateAnimation(0.0f, 360.0f, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f)
            {
                Duration = 1000,
                Interpolator = new LinearInterpolator(),
                RepeatCount = -1
            };
            imageView.StartAnimation(rotateAnimation);
        }

        private void SetScaledImage(ImageView imageView, string imageName, int pixelImageWidth, int pixelImageHeight)
        {
            // GetIdentifier returns 0 for an unknown name, so a missing drawable leaves the
            // ImageView unchanged. So does a drawable that is not a BitmapDrawable, such as a
            // vector drawable.
            int imageResourceId = imageView.Context.Resources.GetIdentifier(imageName, @"drawable", imageView.Context.PackageName);
            if (imageResourceId != 0 &&
                AndroidX.Core.Content.ContextCompat.GetDrawable(imageView.Context, imageResourceId) is BitmapDrawable bitmapDrawable)
            {
                var originalBitmap = bitmapDrawable.Bitmap;
                // Filtered scaling (the true flag) smooths the resized bitmap, e.g. a 300 x 300
                // source drawn into 150 x 150 px.
                Bitmap scaledBitmap = Bitmap.CreateScaledBitmap(originalBitmap, pixelImageWidth, pixelImageHeight, true);
                imageView.SetImageBitmap(scaledBitmap);
            }
        }
    }
}
