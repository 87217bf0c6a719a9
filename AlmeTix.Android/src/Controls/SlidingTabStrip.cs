using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace AlmeTix.Android.Controls
{
    /// <summary>
    /// The row of tab views inside a SlidingTabLayout. It draws the selected-tab indicator under
    /// the selected tab, sliding it towards the next tab while the pager is dragged.
    /// </summary>
    class SlidingTabStrip : LinearLayout
    {
        private const int SelectedIndicatorThicknessDips = 3;
        private const int DefaultSelectedIndicatorColor = unchecked((int)0xFF33B5E5);

        private readonly int selectedIndicatorThickness;
        private readonly Paint selectedIndicatorPaint = new Paint();
        private readonly SimpleTabColorizer defaultTabColorizer = new SimpleTabColorizer();

        private int selectedPosition;
        private float selectionOffset;
        private ITabColorizer customTabColorizer;

        public SlidingTabStrip(Context context) : base(context)
        {
            SetWillNotDraw(false);
            selectedIndicatorThickness = (int)(SelectedIndicatorThicknessDips * Resources.DisplayMetrics.Density);
            defaultTabColorizer.SetIndicatorColors(new[] { DefaultSelectedIndicatorColor });
        }

        public void SetCustomTabColorizer(ITabColorizer customTabColorizer)
        {
            this.customTabColorizer = customTabColorizer;
            Invalidate();
        }

        /// <summary>
        /// Colours used in turn by tab position; this drops any custom colorizer.
        /// </summary>
        public void SetSelectedIndicatorColors(params int[] colors)
        {
            customTabColorizer = null;
            defaultTabColorizer.SetIndicatorColors(colors);
            Invalidate();
        }

        public void OnViewPagerPageChanged(int position, float positionOffset)
        {
            selectedPosition = position;
            selectionOffset = positionOffset;
            Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (ChildCount == 0 || selectedPosition < 0 || selectedPosition >= ChildCount)
            {
                return;
            }

            ITabColorizer tabColorizer = customTabColorizer ?? defaultTabColorizer;
            var selectedTitle = GetChildAt(selectedPosition);
            int left = selectedTitle.Left;
            int right = selectedTitle.Right;
            int color = tabColorizer.GetIndicatorColor(selectedPosition);

            // Part way to the next tab, the indicator's ends and colour move by the drag offset.
            if (selectionOffset > 0f && selectedPosition < ChildCount - 1)
            {
                int nextColor = tabColorizer.GetIndicatorColor(selectedPosition + 1);
                if (color != nextColor)
                {
                    color = BlendColors(nextColor, color, selectionOffset);
                }

                var nextTitle = GetChildAt(selectedPosition + 1);
                left = (int)(selectionOffset * nextTitle.Left + (1f - selectionOffset) * left);
                right = (int)(selectionOffset * nextTitle.Right + (1f - selectionOffset) * right);
            }

            selectedIndicatorPaint.Color = new Color(color);
            canvas.DrawRect(left, Height - selectedIndicatorThickness, right, Height, selectedIndicatorPaint);
        }

        /// <summary>
        /// Mixes two colours, giving color1 the weight ratio and color2 the rest.
        /// </summary>
        private static int BlendColors(int color1, int color2, float ratio)
        {
            float inverseRatio = 1f - ratio;
            var c1 = new Color(color1);
            var c2 = new Color(color2);
            float r = c1.R * ratio + c2.R * inverseRatio;
            float g = c1.G * ratio + c2.G * inverseRatio;
            float b = c1.B * ratio + c2.B * inverseRatio;
            return Color.Rgb((int)r, (int)g, (int)b);
        }
    }
}
