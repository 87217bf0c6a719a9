/*
 * Search item kinds numbered from 1, so default(SearchItemType), zero, matches no member.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum SearchItemType
    {
        Product = 1,
        Sofa = 2,
        Suit = 3,
        SuitJacket = 4,
        SuitTrousers = 5
    }
}
