/*
 * Gives a read-only screen name for whatever implements it.
 */
namespace AlmeTix.Shared.Core
{
    public interface IHasScreenName
    {
        string ScreenName { get; }
    }
}
