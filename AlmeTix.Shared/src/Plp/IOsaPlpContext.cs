/*
 * Reports IsFeatureActive, creates the Osa list item, and takes an ad unit id and department code
 * for the creative.
 */
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    public interface IOsaPlpContext
    {
        bool IsFeatureActive { get; }

        BasePlpItem CreateOsaPlpItem();

        void SetCreativeInfo(string adUnitId, string departmentCode);
    }
}
