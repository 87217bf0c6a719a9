/*
 * Three height variants; HeightTypeDefault is also the zero default value.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum HeightType
    {
        HeightTypeDefault,
        HeightTypeWithSwatches,
        HeightTypeWithSwatchesMore
    }
}
