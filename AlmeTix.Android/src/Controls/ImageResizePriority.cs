namespace AlmeTix.Android.Controls
{
    /// <summary>
    /// Which measured side of a ResizableImageView is kept; the other follows the image's aspect
    /// ratio.
    /// </summary>
    public enum ImageResizePriority
    {
        Width,
        Height
    }
}
