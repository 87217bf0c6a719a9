/*
 * Looks up an image of type TImage by file name, reporting through its bool result whether an
 * image was returned.
 */
using System;

namespace AlmeTix.Shared.Providers.Interfaces
{
    [Obsolete("Please use platform images as detailed here: https://wiki.example/mobile-apps/images")]
    public interface IImageProvider<TImage>
    {
        bool TryGetImage(string imageFileName, out TImage image);
    }
}
