namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Worked-out size of a product list cell and of the image in it.
    /// </summary>
    public class PlpItemViewSize
    {
        public PlpItemViewSize(double width, double imageHeight, double height)
        {
            Width = width;
            ImageHeight = imageHeight;
            Height = height;
        }

        public double Width { get; }
        public double ImageHeight { get; }
        public double Height { get; }
    }
}
