using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NGraphics;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Providers.SupportProviders
{
    /// <summary>
    /// Named SVG images drawn at a requested size, and plain placeholders (see BaseSvgProvider).
    /// </summary>
    public interface ISvgProvider
    {
        IImage GetSvgImage(string name, int? width, int? height, UnitType unitType = UnitType.Pixel);

        Task<IImage> GetSvgImageAsync(string name, int? width, int? height, UnitType unitType = UnitType.Pixel);

        /// <summary>
        /// The image as PNG data.
        /// </summary>
        Task<Stream> GetSvgImageStreamTask(CancellationToken token, string name, int? width, int? height, UnitType unitType = UnitType.Pixel);

        IImage PlaceHolderImage(int width, int height, Color? color = null, UnitType unitType = UnitType.Pixel);
    }
}
