// Stands in for SkiaSharp.Views.Forms (not served by the registry): the Forms canvas view that hands
// a SkiaSharp surface to PaintSurface. Where the platform renderer would draw on the screen, this
// one paints into a raster surface of the view's size each time InvalidateSurface is called.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        public void InvalidateSurface()
        {
            var info = new SKImageInfo(Math.Max(1, (int)Width), Math.Max(1, (int)Height));
            using var surface = SKSurface.Create(info);
            PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
        }
    }
}
