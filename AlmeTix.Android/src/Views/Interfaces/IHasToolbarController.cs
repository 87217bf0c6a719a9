namespace AlmeTix.Android.Views.Interfaces
{
    /// <summary>
    /// A screen host whose toolbar its fragments drive.
    /// </summary>
    public interface IHasToolbarController
    {
        IToolbarUIController ToolbarController { get; }
    }
}
