namespace AlmeTix.Shared.Resources
{
    /// <summary>
    /// The brand's styles: a ResourceDictionary that FormsApp merges into the application
    /// resources after the colours (IColorResources), so the styles can use them.
    /// </summary>
    public interface IStyleResources
    {
    }
}
