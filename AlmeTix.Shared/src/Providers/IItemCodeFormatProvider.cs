/*
 * Converts item codes between dashed, undashed and short forms, and checks them against both a
 * valid format and a near-valid one.
 */
namespace AlmeTix.Shared.Providers
{
    public interface IItemCodeFormatProvider
    {
        string AddDashesInItemCode(string itemCode);

        bool IsValidItemCodeFormat(string itemCode);
        bool IsAlmostValidItemCodeFormat(string itemCode);

        string RemoveDashesInItemCode(string itemCode);

        string FormatAsShortItemCode(string itemCode);
    }
}
