using Android.Content;
using Android.Util;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// The grey branded spinner.
    /// </summary>
    public class NextLoadingSpinnerViewGrey : BaseNextLoadingSpinnerView
    {
        public NextLoadingSpinnerViewGrey(Context context, bool hideInitial = false) : base(context, hideInitial)
        {
        }

        public NextLoadingSpinnerViewGrey(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NextLoadingSpinnerViewGrey(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override string StyleId => ControlStyleIds.GreyLoadingSpinner;
    }
}
