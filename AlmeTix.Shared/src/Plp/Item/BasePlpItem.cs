using AlmeTix.Shared.ObjectModel;

namespace AlmeTix.Shared.Plp.Item
{
    /// <summary>
    /// Hold PLP item data
    /// </summary>
    public class BasePlpItem : ObservableObject
    {
    }     
}
