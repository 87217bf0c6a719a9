/*
 * Turns a named SVG resource into an image. A derived class opens the resource stream and renders
 * the parsed graphic at a given scale, while this class parses the graphic and works out the scale
 * from the requested size. The async forms run the same work on a task, and one of them also
 * encodes the result as PNG into a memory stream. Failures while opening, reading or drawing are
 * written to debug output and give null.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NGraphics;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Providers.SupportProviders
{
    public abstract class BaseSvgProvider : ISvgProvider
    {
        protected abstract Stream OpenResource(string name);

        protected abstract IImage DrawSvgIntoCanvas(Graphic graphic, double scale);

        public abstract IImage PlaceHolderImage(int width, int height, Color color,
            UnitType unitType = UnitType.Pixel);

        public virtual IImage GetSvgImage(string name, int? width, int? height,
            UnitType unitType = UnitType.Pixel)
        {
            try
            {

                double scale = 1;
                using (var stream = OpenResource(name))
                {
                    var reader = new SvgReader(new StreamReader(stream), 160d);

                    if (width.HasValue && height.HasValue)
                    {
                        // With both sizes, the smaller ratio keeps the aspect ratio and fits
                        // inside both; for example, a 100×50 graphic asked for 200×200 gets min(2,
                        // 4) = 2 and draws at 200×100. With neither size, the scale stays 1.
                        scale = Math.Min(width.Value / reader.Graphic.Size.Width, height.Value / reader.Graphic.Size.Height);
                    }
                    else if (width.HasValue)
                    {
                        scale = width.Value / reader.Graphic.Size.Width;
                    }
                    else if (height.HasValue)
                    {
                        scale = height.Value / reader.Graphic.Size.Height;
                    }

                    return DrawSvgIntoCanvas(reader.Graphic, scale);
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine($"Exception drawing svg: {e.ToString()}");
            }

            return null;
        }

        public Task<IImage> GetSvgImageAsync(string name, int? width, int? height,
            UnitType unitType = UnitType.Pixel)
        {
            return Task.Factory.StartNew<IImage>(() => GetSvgImage(name, width, height, unitType));
        }

        public Task<Stream> GetSvgImageStreamTask(CancellationToken token, string name, int? width, int? height, UnitType unitType = UnitType.Pixel)
        {
            return Task.Factory.StartNew(() =>
            {
                // If GetSvgImage returned null after an error, the SaveAsPng call throws and the
                // returned task faults.
                var images = GetSvgImage(name, width, height, unitType);
                var imgStream = new MemoryStream();
                images.SaveAsPng(imgStream);
                return (Stream)imgStream;
            }, token);
        }

        /// <summary>
        /// Color is a value type, hence Color?. A null colour becomes #CCC, and the call then goes
        /// to the abstract overload.
        /// </summary>
        public IImage PlaceHolderImage(int width, int height, Color? color = null,
            UnitType unitType = UnitType.Pixel)
            => PlaceHolderImage(width, height, color ?? new Color("#CCC"), unitType);
    }
}
