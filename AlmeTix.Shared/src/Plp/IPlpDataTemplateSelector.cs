/*
 * Returns the data template to use when calculating a list item's height.
 */
using Xamarin.Forms;
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpDataTemplateSelector
    {
        DataTemplate OnSelectTemplateForHeightCalculation(BasePlpItem plpItem);
    }
}
