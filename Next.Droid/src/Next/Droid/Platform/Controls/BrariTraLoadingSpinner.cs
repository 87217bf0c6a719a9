using Android.Content;
using Android.Util;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// The BrariTra pay spinner.
    /// </summary>
    public class BrariTraLoadingSpinner : BaseNextLoadingSpinnerView
    {
        public BrariTraLoadingSpinner(Context context, bool hideInitial = false) : base(context, hideInitial)
        {
        }

        public BrariTraLoadingSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public BrariTraLoadingSpinner(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override string StyleId => ControlStyleIds.BrariTraLoadingSpinner;
    }
}
