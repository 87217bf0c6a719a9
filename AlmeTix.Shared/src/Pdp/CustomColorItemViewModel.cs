using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// A colour chip of the product page.
    /// </summary>
    public class CustomColorItemViewModel : ItemViewModel<CustomColor>
    {
        public CustomColorItemViewModel(CustomColor item, bool isSelected = false) : base(item, isSelected)
        {
        }
    }
}
