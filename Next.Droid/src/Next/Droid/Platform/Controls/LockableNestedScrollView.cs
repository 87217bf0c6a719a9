using Android.Content;
using Android.Util;
using AndroidX.Core.Widget;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// The home page's scroll view; the page reads its scroll offset to place the sticky parts.
    /// </summary>
    public class LockableNestedScrollView : NestedScrollView
    {
        public LockableNestedScrollView(Context context) : base(context)
        {
        }

        public LockableNestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
