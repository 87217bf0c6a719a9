/*
 * Counterpart to CollapseAnimation that grows a view from 1 px to its natural height and ends at
 * WrapContent, so later content changes can still resize it. Expand measures the view at its
 * parent's exact width with unbounded height to find the target, makes the view visible, then
 * starts the animation.
 */
using System;
using Android.Animation;
using Android.Views;
using Android.Views.Animations;

namespace Next.Droid.Helpers
{
    public class ExpandAnimation : Animation
	{
		View v;
		int targetHeight;
		private readonly float epsilon = 0.0000000000001f;

		public ExpandAnimation(View v, int targetHeight)
		{
			this.v = v;
			this.targetHeight = targetHeight;
		}

		protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
		{
			base.ApplyTransformation(interpolatedTime, transformation);
			// Example: with a target of 400 at time 0.5, the height is 200; on the final frame
			// WrapContent replaces the fixed number.
			v.LayoutParameters.Height = Math.Abs(interpolatedTime - 1) < epsilon ? ViewGroup.LayoutParams.WrapContent : (int)(targetHeight * interpolatedTime);
			v.RequestLayout();
		}

		public static void Expand(View v)
		{
			// The parent must already be laid out, since its Width supplies the exact width spec.
			v.Measure(View.MeasureSpec.MakeMeasureSpec(((View)v.Parent).Width, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
			var targetHeight = v.MeasuredHeight;
			v.LayoutParameters.Height = 1;
			v.Visibility = ViewStates.Visible;
			var a = new ExpandAnimation(v, targetHeight);
			a.Duration = (long)(int)(targetHeight / v.Context.Resources.DisplayMetrics.Density);
			v.StartAnimation(a);
		}

		public static float GetAnimationDuration(View v, int expandWidth)
		{
			// Both arguments are taken as raw MeasureSpec values, and 0 is an unspecified-mode
			// height spec. The result follows the same height-in-dips rule that Expand uses for
			// its duration.
			v.Measure(expandWidth, 0);
			return v.MeasuredHeight / v.Context.Resources.DisplayMetrics.Density;
		}
	}
}
