using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    /// <summary>
    /// The image provider of the Forms pages: images by file name as Forms image sources.
    /// </summary>
    public interface IFormsImageProvider : IImageProvider<ImageSource>
    {
    }
}
