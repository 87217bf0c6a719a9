using Android.Content;
using Android.Util;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// The white branded spinner, for dark backgrounds such as buttons.
    /// </summary>
    public class NextLoadingSpinnerViewWhite : BaseNextLoadingSpinnerView
    {
        public NextLoadingSpinnerViewWhite(Context context, bool hideInitial = false) : base(context, hideInitial)
        {
        }

        public NextLoadingSpinnerViewWhite(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NextLoadingSpinnerViewWhite(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override string StyleId => ControlStyleIds.WhiteLoadingSpinner;
    }
}
