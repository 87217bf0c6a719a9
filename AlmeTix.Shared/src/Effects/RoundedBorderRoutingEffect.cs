using System.Linq;
using Xamarin.Forms;

namespace AlmeTix.Shared.Effects
{
    /// <summary>
    /// Rounds a view's corners and draws a border in BorderColour. Setting CornerRadius attaches
    /// the effect; the platform effect "AlmeTix.RoundedBorderEffect" reads both values.
    /// </summary>
    public class RoundedBorderRoutingEffect : RoutingEffect
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(double), typeof(RoundedBorderRoutingEffect), 0d, propertyChanged: OnCornerRadiusChanged);

        public static readonly BindableProperty BorderColourProperty =
            BindableProperty.CreateAttached("BorderColour", typeof(Color), typeof(RoundedBorderRoutingEffect), Color.Transparent);

        public RoundedBorderRoutingEffect() : base(EffectIds.RoundedBorder)
        {
        }

        public static double GetCornerRadius(BindableObject view) => (double)view.GetValue(CornerRadiusProperty);

        public static void SetCornerRadius(BindableObject view, double value) => view.SetValue(CornerRadiusProperty, value);

        public static Color GetBorderColour(BindableObject view) => (Color)view.GetValue(BorderColourProperty);

        public static void SetBorderColour(BindableObject view, Color value) => view.SetValue(BorderColourProperty, value);

        private static void OnCornerRadiusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is Element element && !element.Effects.OfType<RoundedBorderRoutingEffect>().Any())
            {
                element.Effects.Add(new RoundedBorderRoutingEffect());
            }
        }
    }
}
