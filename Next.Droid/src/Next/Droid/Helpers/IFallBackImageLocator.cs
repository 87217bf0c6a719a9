using Android.Graphics.Drawables;

namespace Next.Droid.Helpers
{
    /// <summary>
    /// Finds the bundled image to show for a menu image address when the image cannot be loaded.
    /// </summary>
    public interface IFallBackImageLocator
    {
        Drawable GetFallDrawable(string url);
    }
}
