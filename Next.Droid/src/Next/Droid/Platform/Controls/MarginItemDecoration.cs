/*
 * RecyclerView decoration that gives every item the same fixed insets on each side; RecyclerView
 * treats these offsets as pixels.
 */
using AndroidX.RecyclerView.Widget;

namespace Next.Droid.Platform.Controls
{
    public class MarginItemDecoration : RecyclerView.ItemDecoration
    {
        private int _leftPadding;
        private int _rightPadding;
        private int _topPadding;
        private int _bottomPadding;

        public MarginItemDecoration(int leftPadding, int rightPadding, int topPadding, int bottomPadding)
        {
            _leftPadding  = leftPadding;
            _rightPadding = rightPadding;
            _topPadding    = topPadding;
            _bottomPadding  = bottomPadding;
        }

        public override void GetItemOffsets(Android.Graphics.Rect outRect, Android.Views.View view, AndroidX.RecyclerView.Widget.RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            
            // Every side is overwritten after the base call. Vertical gaps add up: with top 8 and
            // bottom 8, two neighbouring items end up 16 px apart.
            outRect.Left = _leftPadding;
            outRect.Right = _rightPadding;
            outRect.Top = _topPadding;
            outRect.Bottom = _bottomPadding;
        }
    }
}
