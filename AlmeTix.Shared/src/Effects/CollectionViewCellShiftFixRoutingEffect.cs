using Xamarin.Forms;

namespace AlmeTix.Shared.Effects
{
    /// <summary>
    /// Keeps collection view cells from shifting when they are recycled
    /// ("AlmeTix.CollectionViewCellShiftFixEffect").
    /// </summary>
    public class CollectionViewCellShiftFixRoutingEffect : RoutingEffect
    {
        public CollectionViewCellShiftFixRoutingEffect() : base(EffectIds.CollectionViewCellShiftFix)
        {
        }
    }
}
