/*
 * Measurement unit for sizes; Pixel is zero, so it is the default.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum UnitType
    {
        Pixel,
        Dip,
        Point,
    }
}
