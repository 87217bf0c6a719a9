using System.Drawing;

namespace TelmeZo.ViewModels
{
    /// <summary>Told where a storefront image was tapped, and the image's frame.</summary>
    public interface IStorefrontListener
    {
        void StorefrontTapped(Point point, Rectangle rect);
    }
}
