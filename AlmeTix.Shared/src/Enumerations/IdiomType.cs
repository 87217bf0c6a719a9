/*
 * Unknown is last, so the zero default is Phone, not Unknown.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum IdiomType
    {
        Phone,
        Tablet,
        Desktop,
        TV,
        Watch,
        Unknown
    }
}
