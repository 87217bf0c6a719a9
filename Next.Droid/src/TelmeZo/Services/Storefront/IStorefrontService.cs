using System.Drawing;
using TelmeZo.Models;
using AlmeTix.Shared.Models;

namespace TelmeZo.Services.Storefront
{
    /// <summary>
    /// Handles a tap on a storefront image.
    /// </summary>
    public interface IStorefrontService
    {
        void StorefrontTapped(Point point, Rectangle rect, StorefrontContent storefrontContent);

        void NavigateByMapTapped(MapArea map);
    }
}
