/*
 * Abstract loading spinner that inflates a ring image and a logo image. Both are styled from a
 * LoadingSpinnerControlStyle looked up by the subclass's StyleId, and the ring then rotates
 * endlessly. Every constructor runs InitView first (inflate, find views, apply style, start
 * animation). It then sets the logo's visibility from the hideInitial flag or from attribute 0 of
 * the NextLoadingSpinner styleable.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Core.Content;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Platform.Controls
{
	public abstract class BaseNextLoadingSpinnerView : RelativeLayout
	{
        private ImageView _nextLoadingRing;
        private ImageView _nextLogoInitial;

        /// <summary>
        /// Read by ApplyStyle while the base constructor is still running, so an override must not
        /// rely on fields assigned in the subclass constructor body.
        /// </summary>
        public abstract string StyleId { get; }

        public BaseNextLoadingSpinnerView(Context context, bool hideInitial = false) : base(context)
		{
			InitView(context);
            SetVisibility(hideInitial);
        }
        public BaseNextLoadingSpinnerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			InitView(context);
            ParseAttributes(context, attrs);
        }

		public BaseNextLoadingSpinnerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			InitView(context);
            ParseAttributes(context, attrs);
        }

        
        public void SetVisibility(bool hide)
        {
            // true makes the logo Gone, so it takes no space; false shows it.
            _nextLogoInitial.Visibility = hide ? ViewStates.Gone : ViewStates.Visible;
        }

        private void ParseAttributes(Context context, IAttributeSet attrs)
        {
            using (var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.NextLoadingSpinner))
            {
                // Reads attribute index 0; when it is absent, false keeps the logo visible.
                SetVisibility(a.GetBoolean(0, false));
            }
        }


        private void InitView(Context context)
		{
			LayoutInflater.From(context).Inflate(Resource.Layout.NextLoadingSpinnerView, this);
			_nextLoadingRing = FindViewById<ImageView>(Resource.Id.nextLoadingRing);
			_nextLogoInitial = FindViewById<ImageView>(Resource.Id.nextLogoInitial);
			ApplyStyle(context);
            ForceAnimation();
        }

        private void ApplyStyle(Context context)
        {
            // The control style provider must have a LoadingSpinnerControlStyle registered under
            // StyleId.
            var loadingSpinnerStyle = Ioc.Default.GetRequiredService<IControlStyleProvider>().GetStyle<LoadingSpinnerControlStyle>(StyleId);
            _nextLoadingRing.Background =  GetDrawableByName(context, loadingSpinnerStyle.SpinnerImageName);
            // The ring background is always replaced, but the logo changes only when the style
            // names an image; otherwise the layout's own image stays.
            if (loadingSpinnerStyle.LogoImageName is null)
                return;
            
            // A drawable that is not a BitmapDrawable gives null here, and the logo is left as it
            // was.
            var logoDrawable = GetDrawableByName(context, loadingSpinnerStyle.LogoImageName) as Android.Graphics.Drawables.BitmapDrawable;
            if (logoDrawable is not null)
            {
                _nextLogoInitial.SetImageBitmap(logoDrawable.Bitmap);
            }
        }
        
		public void ForceAnimation()
		{
			// Rotates once about the ring's centre (pivot 0.5, 0.5 of its own size) every 1000 ms
			// at constant speed; a RepeatCount of -1 repeats it without end.
			using var rotate = new RotateAnimation(0.0f, 360.0f, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);
			rotate.Duration = 1000L;
			rotate.Interpolator = new LinearInterpolator();
			rotate.RepeatCount = -1; // Animation.Infinite;
			_nextLoadingRing.StartAnimation(rotate);
		}

        private Android.Graphics.Drawables.Drawable GetDrawableByName(Context context, string imageName)
        {
            // Resolves a drawable by resource name at runtime; a name with no matching drawable
            // yields id 0.
            var rid = context.Resources.GetIdentifier(imageName, "drawable", context.PackageName);
            return ContextCompat.GetDrawable(context, rid);
        }

        public void StopAnimation()
		{
			// Stops the rotation; ForceAnimation can start a fresh one.
			_nextLoadingRing.ClearAnimation();
		}
    }
}
