/*
 * Two link kinds, Brand and Range; Brand is the default.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum PdpTitleLinkType
    {
        Brand,
        Range,
    }
}
