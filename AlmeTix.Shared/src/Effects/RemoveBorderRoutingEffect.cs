using Xamarin.Forms;

namespace AlmeTix.Shared.Effects
{
    /// <summary>
    /// Removes the platform's underline/border from an entry ("AlmeTix.RemoveBorderPlatformEffect").
    /// </summary>
    public class RemoveBorderRoutingEffect : RoutingEffect
    {
        public RemoveBorderRoutingEffect() : base(EffectIds.RemoveBorder)
        {
        }
    }
}
