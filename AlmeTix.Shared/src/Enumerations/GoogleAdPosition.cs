/*
 * Ad position; a default value is Undefined, the zero member.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum GoogleAdPosition
    {
        Undefined,
        Top,
        Bottom,
    }
}
