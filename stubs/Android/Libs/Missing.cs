// Framework types the libraries need that the core does not have yet (for the lead to move into the core).
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context) { }
        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
