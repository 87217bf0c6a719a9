using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;

namespace AlmeTix.Shared.CmsStorefront.Picture
{
    /// <summary>
    /// Decodes every frame of an animated GIF and gives the frame due at a point of the playback,
    /// which loops over the frames' durations.
    /// </summary>
    public class SkiaSharpGif : IDisposable
    {
        private SKBitmap[] _frames = Array.Empty<SKBitmap>();
        private int[] _frameEndsMs = Array.Empty<int>();

        public bool IsReady { get; private set; }

        public Task LoadAsync(Stream stream)
        {
            return Task.Run(() =>
            {
                using var codec = SKCodec.Create(stream);
                var info = new SKImageInfo(codec.Info.Width, codec.Info.Height, SKColorType.Rgba8888, SKAlphaType.Premul);
                var frameCount = Math.Max(1, codec.FrameCount);
                var frameInfos = codec.FrameInfo;
                var frames = new SKBitmap[frameCount];
                var ends = new int[frameCount];
                var elapsed = 0;
                for (var i = 0; i < frameCount; i++)
                {
                    var bitmap = new SKBitmap(info);
                    // A frame drawn over an earlier one starts from that frame's pixels.
                    var required = i < frameInfos.Length ? frameInfos[i].RequiredFrame : -1;
                    if (required >= 0)
                    {
                        frames[required].CopyTo(bitmap);
                    }
                    codec.GetPixels(info, bitmap.GetPixels(), new SKCodecOptions(i, required));
                    frames[i] = bitmap;
                    // GIFs that give no delay play at 10 frames a second, as browsers do.
                    var duration = i < frameInfos.Length && frameInfos[i].Duration > 0 ? frameInfos[i].Duration : 100;
                    elapsed += duration;
                    ends[i] = elapsed;
                }

                _frames = frames;
                _frameEndsMs = ends;
                IsReady = true;
            });
        }

        public SKBitmap GetBitmap(long elapsedMilliseconds)
        {
            if (!IsReady)
            {
                return null;
            }

            var position = elapsedMilliseconds % _frameEndsMs[_frameEndsMs.Length - 1];
            var index = Array.FindIndex(_frameEndsMs, end => position < end);
            return _frames[index];
        }

        public void Dispose()
        {
            IsReady = false;
            foreach (var frame in _frames)
            {
                frame?.Dispose();
            }
            _frames = Array.Empty<SKBitmap>();
        }
    }
}
