/*
 * A view group that sizes its height to what its hosted Xamarin.Forms content asks for. During
 * measure it looks up, once, the first MeasuredFormsContentRenderer in its own subtree. It
 * converts the available pixel width to density-independent units, asks that renderer's Forms
 * element for its height at that width with no height limit, and converts the answer back to
 * pixels. That height, resolved against the parent's spec, becomes the measured height. Each child
 * is then measured to exactly that height and laid out to fill the group.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AlmeTix.Android.Renderers;

namespace AlmeTix.Android.Controls
{
    public class MeasuredFormsContentViewGroup : ViewGroup
    {
        private MeasuredFormsContentRenderer _renderer;

        /// <summary>
        /// Uses the application context because this constructor receives none.
        /// </summary>
        protected MeasuredFormsContentViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init(Application.Context);
        }

        public MeasuredFormsContentViewGroup(Context context) : base(context)
        {
            Init(context);
        }

        public MeasuredFormsContentViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        public MeasuredFormsContentViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context);
        }

        public MeasuredFormsContentViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(context);
        }

        private void Init(Context context)
        {
            // The group itself asks for full parent width and content height.
            LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        private IEnumerable<View> Children
        {
            get
            {
                for (int i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    if (child != null)
                    {
                        yield return child;
                    }
                }
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var child in Children)
            {
                // Every child is placed at the group's own origin and covers its whole area.
                child.Layout(0, 0, r - l, b - t);
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (_renderer == null)
            {
                // The lookup is cached only once it succeeds; until then each measure pass
                // searches the subtree again.
                _renderer = FindRenderer<MeasuredFormsContentRenderer>(this);
            }

            int userDefinedWidthSpec = MeasureSpec.GetSize(widthMeasureSpec);
            int customMeasuredHeight = 0;

            try
            {
                if (_renderer != null)
                {
                    // Calculate based on children of forms content - Hacky update required to fix auto height issue
                    var displayMetrics = Context?.Resources?.DisplayMetrics;
                    // Density converts pixels to dp, as Forms expects; for example, 1080 px at
                    // density 3 gives 360.
                    float displayWidth = userDefinedWidthSpec / displayMetrics?.Density ?? 1f;
                    // An infinite height lets the element report the full height its content
                    // needs, margins included.
                    var targetSize = _renderer.Element.Measure(displayWidth, double.PositiveInfinity, Xamarin.Forms.MeasureFlags.IncludeMargins);
                    // Converts the requested dp height back to pixels: 200 dp at density 3 becomes
                    // 600 px.
                    customMeasuredHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)targetSize.Request.Height, displayMetrics);
                }
            }
            catch (Exception)
            {
                // Fall back to the system calculated figures
                customMeasuredHeight = 0;
            }

            // ResolveSize keeps the parent in control: an exact spec wins, an at-most spec caps
            // the custom height, and an unspecified spec takes it as is.
            SetMeasuredDimension(ResolveSize(userDefinedWidthSpec, widthMeasureSpec), ResolveSize(customMeasuredHeight, heightMeasureSpec));
            foreach (var child in Children)
            {
                // Force children to calculated height
                child.Measure(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(customMeasuredHeight, MeasureSpecMode.Exactly));
            }
        }

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);

            if (child != null)
            {
                // Each added child is given full width and content height, replacing any layout
                // parameters it brought.
                child.LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            }
        }

        // https://github.com/xamarin/Xamarin.Forms/issues/10265#issuecomment-647896609
        private static T FindRenderer<T>(View view) where T : class
        {
            // Depth-first, pre-order search that returns the first matching view, or null if none
            // is found.
            if (view is T renderer)
            {
                return renderer;
            }

            if (view is ViewGroup viewGroup)
            {
                for (int i = 0; i < viewGroup.ChildCount; i++)
                {
                    var result = FindRenderer<T>(viewGroup.GetChildAt(i));
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }
    }
}
