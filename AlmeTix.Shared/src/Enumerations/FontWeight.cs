/*
 * Font weights a text style can pick, some with italic variants.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum FontWeight
    {
        Regular,
        Thin,
        ThinItalic,
        Light,
        LightItalic,
        Medium,
        Bold,
        CompressedMedium
    }
}
