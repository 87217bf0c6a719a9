/*
 * Scrollable row of tab titles that follows a ViewPager, with one tab per adapter page, an
 * indicator strip that tracks swipes, and tab clicks that move the pager. SetViewPager registers
 * this view as the pager's page-change listener and builds the tabs. The custom tab view, even
 * distribution and content descriptions must therefore be set before it is called. Page events
 * update the strip and the scroll position here, then pass on to the optional listener given to
 * SetOnPageChangeListener. Indicator and color settings are forwarded to tabStrip.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;

namespace AlmeTix.Android.Controls
{
    public class SlidingTabLayout : HorizontalScrollView, ViewPager.IOnPageChangeListener, global::Android.Views.View.IOnClickListener
    {
        /// <summary>
        /// Space in dp kept to the left of the selected tab when the row scrolls to it.
        /// </summary>
        private static int TITLE_OFFSET_DIPS = 24;
        /// <summary>
        /// Padding in dp on every side of a default tab view.
        /// </summary>
        private static int TAB_VIEW_PADDING_DIPS = 16;

        /// <summary>
        /// TITLE_OFFSET_DIPS in pixels; for example, 24 dp at density 2.0 gives 48 px.
        /// </summary>
        int titleOffset;

        /// <summary>
        /// Last pager scroll state; OnPageSelected reads it to tell a settled page change from one
        /// made mid-swipe.
        /// </summary>
        int scrollState;

        /// <summary>
        /// Zero means no custom layout, so default text tabs are built.
        /// </summary>
        int tabViewLayoutId;
        int tabViewTextViewId;

        bool distributeEvenly;

        ViewPager mViewPager;
        /// <summary>
        /// Optional listener that gets every page event after this view has handled it.
        /// </summary>
        ViewPager.IOnPageChangeListener viewPagerPageChangeListner;
        SlidingTabStrip tabStrip;

        public SlidingTabLayout(Context context) : this(context, null)
        {
        }

        public SlidingTabLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {

        }

        /// <summary>
        /// Content descriptions by tab index, applied as tabs are built; an index with no entry
        /// gets none.
        /// </summary>
        SparseArray<String> mContentDescriptions = new SparseArray<String>();

        public SlidingTabLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            HorizontalScrollBarEnabled = false;
            // Make sure that the Tab Strips fills this View
            FillViewport = true;

            titleOffset = (int)(TITLE_OFFSET_DIPS * Resources.DisplayMetrics.Density);

            tabStrip = new SlidingTabStrip(context);
            // The strip is the single direct child a HorizontalScrollView allows, and every tab is
            // added to it.
            AddView(tabStrip, ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        public void SetCustomTabColorizer(ITabColorizer tabColorizer)
        {
            tabStrip.SetCustomTabColorizer(tabColorizer);
        }

        /// <summary>
        /// Read only while tabs are built, so a change made after SetViewPager has no effect until
        /// SetViewPager is called again.
        /// </summary>
        public void SetDistributeEvenly(bool distributeEvenly)
        {
            this.distributeEvenly = distributeEvenly;
        }

        public void SetSelectedIndicatorColors(int[] colors)
        {
            tabStrip.SetSelectedIndicatorColors(colors);
        }

        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
        {
            this.viewPagerPageChangeListner = listener;
        }

        /// <summary>
        /// textViewId names the TextView inside that layout which receives the page title.
        /// </summary>
        public void SetCustomTabView(int layoutResId, int textViewId)
        {
            tabViewLayoutId = layoutResId;
            tabViewTextViewId = textViewId;
        }

        public void SetViewPager(ViewPager viewPager)
        {
            // Old tabs are dropped first, so each call rebuilds the row for the new pager; a null
            // pager leaves the row empty.
            tabStrip.RemoveAllViews();

            mViewPager = viewPager;

            if (viewPager != null)
            {
                viewPager.AddOnPageChangeListener(this);
                PopulateTabStrip();
            }
        }

        protected TextView CreateDefaultTabView(Context context)
        {
            TextView textView = new TextView(context);
            textView.Gravity = GravityFlags.Center;
            textView.TextSize = 12;
            textView.Typeface = Typeface.DefaultBold;
            textView.LayoutParameters = (new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));

            TypedValue outValue = new TypedValue();
            // Gives default tabs the theme's touch-feedback background.
            context.Theme.ResolveAttribute(global::Android.Resource.Attribute.SelectableItemBackground, outValue, true);
            textView.SetBackgroundResource(outValue.ResourceId);
            textView.SetAllCaps(true);

            int padding = (int)(TAB_VIEW_PADDING_DIPS * Resources.DisplayMetrics.Density);
            textView.SetPadding(padding, padding, padding, padding);

            return textView;
        }

        private void PopulateTabStrip()
        {
            var adapter = mViewPager.Adapter;
            var tabClickListener = this;

            for (int i = 0; i < adapter.Count; i++)
            {
                View tabView = null;
                TextView tabTitleView = null;

                if (tabViewLayoutId != 0)
                {
                    // If there is a custom tab view layout id set, try and inflate it
                    tabView = LayoutInflater.From(Context).Inflate(tabViewLayoutId, tabStrip, false);

                    tabTitleView = (TextView)tabView.FindViewById(tabViewTextViewId);
                }

                // A default text tab is made when no custom layout is set.
                if (tabView == null)
                {
                    tabView = CreateDefaultTabView(Context);
                }

                // An exact type check: only a plain TextView, not a subclass, serves as its own
                // title view.
                if (tabTitleView == null && tabView.GetType() == typeof(TextView))
                {
                    tabTitleView = (TextView)tabView;
                }

                // Width 0 with weight 1 splits the strip's width equally between tabs; this needs
                // LinearLayout layout params on the tab view.
                if (distributeEvenly)
                {
                    LinearLayout.LayoutParams lp = (LinearLayout.LayoutParams)tabView.LayoutParameters;
                    lp.Width = 0;
                    lp.Weight = 1;
                }

                tabTitleView.Text = adapter.GetPageTitle(i);
                tabView.SetOnClickListener(tabClickListener);
                String desc = mContentDescriptions.Get(i, null);
                if (desc != null)
                {
                    tabView.ContentDescription = (desc);
                }

                tabStrip.AddView(tabView);
                // Marks the pager's current page as the selected tab as the row is built.
                if (i == mViewPager.CurrentItem)
                {
                    tabView.Selected = (true);
                }
            }
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            if (mViewPager != null)
            {
                // Scrolls the row so that the current tab is in view when it is first shown.
                ScrollToTab(mViewPager.CurrentItem, 0);
            }
        }

        private void ScrollToTab(int tabIndex, int positionOffset)
        {
            int tabStripChildCount = tabStrip.ChildCount;
            // An empty strip or an out-of-range index does nothing.
            if (tabStripChildCount == 0 || tabIndex < 0 || tabIndex >= tabStripChildCount)
            {
                return;
            }

            View selectedChild = tabStrip.GetChildAt(tabIndex);
            if (selectedChild != null)
            {
                // Example: tab 2 with Left 300 px, offset 0 and titleOffset 48 scrolls to 252.
                // Only the first tab at rest scrolls to its own left edge.
                int targetScrollX = selectedChild.Left + positionOffset;

                if (tabIndex > 0 || positionOffset > 0)
                {
                    // If we're not at the first child and are mid-scroll, make sure we obey the offset
                    targetScrollX -= titleOffset;
                }
                ScrollTo(targetScrollX, 0);
            }
        }

        public void OnPageScrollStateChanged(int state)
        {
            scrollState = state;

            if (viewPagerPageChangeListner != null)
            {
                viewPagerPageChangeListner.OnPageScrollStateChanged(state);
            }
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            int tabStripChildCount = tabStrip.ChildCount;
            if ((tabStripChildCount == 0) || (position < 0) || (position >= tabStripChildCount))
            {
                return;
            }

            // Moves the strip's indicator between position and the next tab by the swipe fraction.
            tabStrip.OnViewPagerPageChanged(position, positionOffset);

            View selectedTitle = tabStrip.GetChildAt(position);
            // The scroll follows the swipe in proportion to the tab's width; halfway (0.5) across
            // a 200 px tab adds 100 px.
            int extraOffset = (selectedTitle != null) ? (int)(positionOffset * selectedTitle.Width) : 0;
            ScrollToTab(position, extraOffset);

            if (viewPagerPageChangeListner != null)
            {
                viewPagerPageChangeListner.OnPageScrolled(position, positionOffset, positionOffsetPixels);
            }
        }

        public void OnPageSelected(int position)
        {
            // The strip and the scroll are set here only when the pager is idle; during a swipe
            // OnPageScrolled keeps them in step.
            if (scrollState == ViewPager.ScrollStateIdle)
            {
                tabStrip.OnViewPagerPageChanged(position, 0f);
                ScrollToTab(position, 0);

            }

            // Sets the selected state on every tab, so only the tab at position stays selected.
            for (int i = 0; i < tabStrip.ChildCount; i++)
            {
                tabStrip.GetChildAt(i).Selected = (position == i);
            }

            if (viewPagerPageChangeListner != null)
            {
                viewPagerPageChangeListner.OnPageSelected(position);
            }
        }

        /// <summary>
        /// Finds the index of the clicked tab and moves the pager there with animation; the page
        /// events that follow then update the strip.
        /// </summary>
        public void OnClick(View v)
        {
            for (int i = 0; i < tabStrip.ChildCount; i++)
            {
                if (v == tabStrip.GetChildAt(i))
                {
                    mViewPager.SetCurrentItem(i, true);
                    return;
                }
            }
        }
    }
}
