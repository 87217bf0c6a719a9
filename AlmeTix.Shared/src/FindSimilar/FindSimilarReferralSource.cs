/*
 * Where find similar was opened from; Unknown is zero, the default.
 */
namespace AlmeTix.Shared.FindSimilar
{
    public enum FindSimilarReferralSource
    {
        Unknown,
        SizeSelector,
        IntelRecs,
        ProductImage,
        PressAndHold
    }
}
