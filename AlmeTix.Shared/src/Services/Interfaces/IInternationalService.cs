/*
 * Exposes one read-only flag, IsInternational, for callers to branch on.
 */
namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IInternationalService
    {
        bool IsInternational { get; }
    }
}
