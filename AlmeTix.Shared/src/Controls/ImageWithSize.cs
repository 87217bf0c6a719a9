using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// An image that knows the pixel size of its loaded picture (the platform renderer reports it
    /// through UpdateImageSize), so a layout can place things over the picture itself.
    /// Both sizes are 0 until the picture is loaded.
    /// </summary>
    public class ImageWithSize : Image
    {
        public double ImageWidth { get; private set; }

        public double ImageHeight { get; private set; }

        /// <summary>
        /// Stores the picture's size and asks the parent layout to lay out again.
        /// </summary>
        public void UpdateImageSize(double width, double height)
        {
            ImageWidth = width;
            ImageHeight = height;
            InvalidateMeasure();
        }
    }
}
