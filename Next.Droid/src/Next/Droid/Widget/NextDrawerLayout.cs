using Android.Content;
using Android.Util;
using AndroidX.DrawerLayout.Widget;

namespace Next.Droid.Widget
{
    /// <summary>
    /// The app's navigation drawer layout: the menu drawer slides in from the start edge, the bag
    /// drawer from the end edge.
    /// </summary>
    public class NextDrawerLayout : DrawerLayout
    {
        public NextDrawerLayout(Context context) : base(context)
        {
        }

        public NextDrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
