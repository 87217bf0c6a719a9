namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// A width to height ratio, e.g. 3x4, from which a view's height follows its width.
    /// </summary>
    public struct AspectRatio
    {
        public static readonly AspectRatio OneByOne = new AspectRatio(1, 1);

        public AspectRatio(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }
        public double Height { get; }

        public double GetHeightFromWidth(double width)
        {
            return Width == 0 ? 0 : width * Height / Width;
        }

        public override string ToString() => $"{Width}x{Height}";
    }
}
