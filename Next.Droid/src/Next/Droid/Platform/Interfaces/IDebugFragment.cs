namespace Next.Droid.Platform.Interfaces
{
    /// <summary>
    /// Marks a page that hosts a Xamarin.Forms page for the debug tools.
    /// </summary>
    public interface IDebugFragment
    {
    }
}
