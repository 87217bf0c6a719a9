/*
 * Two modes, Search and Results; Search is zero, the default.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum Behaviour
    {
        Search,
        Results,
    }
}
