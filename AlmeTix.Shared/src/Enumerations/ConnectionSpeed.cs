/*
 * Values rise from None at zero to Fast at three.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum ConnectionSpeed
    {
        None,
        Slow,
        Normal,
        Fast,
    }
}
