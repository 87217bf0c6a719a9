/*
 * Names the Albevio interaction kinds with fixed integers; Undefined is zero, the enum's default
 * value.
 */
namespace AlmeTix.Shared.Albevio
{
    public enum AlbevioInteractionType
    {
        Undefined = 0,
        Quiz = 1,
        Poll = 2,
        Emoji = 3,
        Rating = 4,
        SwipeAction = 5,
        ButtonAction = 6,
        ProductTag = 7,
        ProductCard = 8,
        LinkCta = 9,
    }
}
