/*
 * Sets the column count of the named circular stack layout each time the view is sized, using 4
 * columns on a phone held in portrait and 8 otherwise.
 */
using Xamarin.Forms;
using Xamarin.Essentials;

namespace AlmeTix.Shared.CmsStorefront.BabyCircularStack
{
    public partial class BabyCircularStackView : ContentView
    {
        public BabyCircularStackView()
        {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Setting Content in InitializeComponent runs a layout pass before the named layout
            // is looked up.
            if (CircularStackLayout == null)
                return;

            // Orientation comes from the device's main display, not from the width and height
            // passed in.
            var isPortrait = DeviceDisplay.MainDisplayInfo.Height > DeviceDisplay.MainDisplayInfo.Width;
            var isPhone = Device.Idiom == TargetIdiom.Phone;

            // A tablet in portrait still gets 8 columns.
            if (isPhone && isPortrait)
            {
                CircularStackLayout.ColumnCount = 4;
            }
            else
            {
                CircularStackLayout.ColumnCount = 8;
            }
        }
    }
}
