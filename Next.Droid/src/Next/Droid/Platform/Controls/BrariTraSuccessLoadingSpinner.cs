/*
 * Loading spinner without styling: every constructor inflates its layout, finds the ring view and
 * starts an endless rotation straight away. StopAnimation clears the rotation, and ForceAnimation
 * starts a new one.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace Next.Droid.Platform.Controls
{
    public class BrariTraSuccessLoadingSpinner : RelativeLayout
    {
        private View braritraLoadingRing;

        public BrariTraSuccessLoadingSpinner(Context context) : base(context)
        {
            initView(context);
        }

        public BrariTraSuccessLoadingSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initView(context);
        }

        public BrariTraSuccessLoadingSpinner(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs,
            defStyle)
        {
            initView(context);
        }

        private void initView(Context context)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.BrariTraSuccessLoadingSpinner, this);
            braritraLoadingRing = FindViewById<View>(Resource.Id.brariTraLoadingRing);
            ForceAnimation();
        }


        public void ForceAnimation()
        {
            // RelativeToSelf 0.5 on both axes puts the pivot at the ring's centre; one turn takes
            // 1000 ms, and the linear interpolator keeps the speed even across repeats.
            using var rotate = new RotateAnimation(0.0f, 360.0f, Dimension.RelativeToSelf, 0.5f,
                Dimension.RelativeToSelf, 0.5f);
            rotate.Duration = 1000L;
            rotate.Interpolator = new LinearInterpolator();
            rotate.RepeatCount = -1; // Animation.Infinite;
            // Null-conditional, so a layout without brariTraLoadingRing does not throw here.
            braritraLoadingRing?.StartAnimation(rotate);
        }

        public void StopAnimation()
        {
            // Requires the ring view to exist in the inflated layout.
            braritraLoadingRing.ClearAnimation();
        }
    }
}
