/*
 * Supplies a view style through a virtual method: Android gets a style with a fixed background
 * colour, while iOS and any other platform get null.
 */
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class ControlStyleProvider : IControlStyleProvider
    {
        protected virtual ViewControlStyle GetPriceHistorySeparatorStyle() =>
            PlatformType switch
            {
                PlatformType.Android => new ViewControlStyle(backgroundColor: Color.FromHex("D3D3D3")),
                PlatformType.iOS => null,
                _ => null
            };
    }
}
