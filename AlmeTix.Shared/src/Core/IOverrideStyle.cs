/*
 * Read-only contract: an IsOverridden flag plus primary and contrast colour strings.
 */
namespace AlmeTix.Shared.Core
{
    public interface IOverrideStyle
    {
        bool IsOverridden { get; }
        string PrimaryColor { get; }
        string ContrastColor { get; }
    }
}
