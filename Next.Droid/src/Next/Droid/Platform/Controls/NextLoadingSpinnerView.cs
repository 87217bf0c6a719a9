using Android.Content;
using Android.Util;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// The default branded spinner: dark ring and logo.
    /// </summary>
    public class NextLoadingSpinnerView : BaseNextLoadingSpinnerView
    {
        public NextLoadingSpinnerView(Context context, bool hideInitial = false) : base(context, hideInitial)
        {
        }

        public NextLoadingSpinnerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NextLoadingSpinnerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override string StyleId => ControlStyleIds.BlackLoadingSpinner;
    }
}
