/*
 * A coordinator-layout scrolling behaviour that places the scrolling child under the app bar and
 * also keeps the bottom padding of up to two registered views in step with it. Each registered
 * view's bottom padding is set to how far the child's bottom extends past the parent's bottom. The
 * views are registered through SetLayout and SetLayoutOfBottomQuickFilters, which also apply any
 * initial padding given. The padding is refreshed on every dependency change, and for the quick
 * filters once more on the first layout.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.CoordinatorLayout.Widget;
using Google.Android.Material.AppBar;
using Java.Lang;

namespace Next.Droid.Platform.Controls
{
    public class SearchResultsBackToTopScrollingViewBehaviour : AppBarLayout.ScrollingViewBehavior
    {
        private View _layout;
        private View _bottomQuickFilters;

        private bool _firstLayout = true;

        public SearchResultsBackToTopScrollingViewBehaviour()
        {
        }

        /// <summary>
        /// Constructor used when the behaviour is named in a layout XML file.
        /// </summary>
        public SearchResultsBackToTopScrollingViewBehaviour(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnDependentViewChanged(CoordinatorLayout parent, Java.Lang.Object child, View dependency)
        {
            // The base result is passed through unchanged; the padding updates below do not affect
            // it.
            bool result = base.OnDependentViewChanged(parent, child, dependency);

            var childView = (View)child;

            if (_layout != null)
            {
                // Top minus (parent height minus child height) equals the child's bottom minus the
                // parent's height. With a 2000px parent, a 1900px child and top 150, that is 50px,
                // so the layout gets 50px of bottom padding.
                ApplyPadding(_layout, null, null, null, childView.Top - (parent.Height - childView.Height));
            }

            if (_bottomQuickFilters != null)
            {
                ApplyPadding(_bottomQuickFilters, null, null, null, childView.Top - (parent.Height - childView.Height));
            }
            
            return result;
        }

        public void SetLayout(View layout, int? initialPaddingLeft, int? initialPaddingTop, int? initialPaddingRight, int? initialPaddingBottom)
        {
            _layout = layout;
            ApplyPadding(layout, initialPaddingLeft, initialPaddingTop, initialPaddingRight, initialPaddingBottom);
        }

        public void SetLayoutOfBottomQuickFilters(View layout, int? initialPaddingLeft, int? initialPaddingTop, int? initialPaddingRight, int? initialPaddingBottom)
        {
            _bottomQuickFilters = layout;
            ApplyPadding(layout, initialPaddingLeft, initialPaddingTop, initialPaddingRight, initialPaddingBottom);
        }

        /// <summary>
        /// A null side keeps the view's current padding, so callers change only the sides they
        /// pass. A null view is ignored.
        /// </summary>
        private void ApplyPadding(View layout, int? paddingLeft, int? paddingTop, int? paddingRight, int? paddingBottom)
        {
            if (layout == null)
            {
                return;
            }

            layout.SetPadding(
                paddingLeft.HasValue ? paddingLeft.Value : layout.PaddingLeft,
                paddingTop.HasValue ? paddingTop.Value : layout.PaddingTop,
                paddingRight.HasValue ? paddingRight.Value : layout.PaddingRight,
                paddingBottom.HasValue ? paddingBottom.Value : layout.PaddingBottom
            );
        }

        protected override void LayoutChild(CoordinatorLayout parent, Java.Lang.Object child, int layoutDirection)
        {
            base.LayoutChild(parent, child, layoutDirection);

            // Only on the first layout, and only for the quick filters, so they get their padding
            // before any dependency change has happened.
            if (_firstLayout)
            {
                var childView = (View)child;
                ApplyPadding(_bottomQuickFilters, null, null, null, childView.Top - (parent.Height - childView.Height));
                _firstLayout = false;
            }
        }
    }
}
