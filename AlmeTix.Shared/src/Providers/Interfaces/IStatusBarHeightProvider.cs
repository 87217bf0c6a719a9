namespace AlmeTix.Shared.Providers.Interfaces
{
    /// <summary>
    /// The height of the platform's status bar, in density-independent units.
    /// </summary>
    public interface IStatusBarHeightProvider
    {
        int GetStatusBarHeight();
    }
}
