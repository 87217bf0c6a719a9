using System;
using System.IO;
using System.Threading.Tasks;
using CompactExifLib;
using SkiaSharp;
using Xamarin.Essentials;

namespace AlmeTix.Shared.VisualSearch;

public static class VisualSearchImageUtility
{
    /// <summary>
    /// Longest allowed side in pixels after resizing.
    /// </summary>
    private const float ImageResizeConstraint = 1200f;

    /// <summary>
    /// Processes the image with SkiaSharp and handles EXIF metadata rotation correction (if any) and saves the image to a
    /// stream, allowing it to be displayed or uploaded without rotation problems.
    /// Resizes the image (if necessary) according to the API specification: Picture must be submitted either as a local
    /// path or a publicly accessible URL with a minimum size of 320 px on the shortest side, and a maximum size of 1200 px
    /// on the largest.
    /// </summary>
    /// <param name="fileResult">The Xamarin File Result from either the gallery picker or camera.</param>
    /// <returns>The local path of the file to upload, or null if processing failed.</returns>
    public static async Task<string> ProcessAndSaveImageForVisualSearch(FileResult fileResult)
    {
        // Any failure, from reading, decoding, encoding or writing, returns null, so callers must
        // handle null.
        try
        {
            return await ProcessAndSaveImageForVisualSearchInternal(fileResult);
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static async Task<string> ProcessAndSaveImageForVisualSearchInternal(FileResult fileResult)
    {
        using var imageStream = await fileResult.OpenReadAsync();
        imageStream.Position = 0;

        // 1 is the normal orientation, kept when the EXIF tag is missing or unreadable.
        var orientation = 1;

        // Find the image orientation
        try
        {
            var exifData = new ExifData(imageStream);
            exifData.GetTagValue(ExifTag.Orientation, out orientation);
        }
        catch (ExifException)
        {
            //Using the default value
        }

        // Reading EXIF moved the stream, so it is rewound before decoding.
        imageStream.Position = 0;

        imageStream.Position = 0;
        using var skData = SKData.Create(imageStream);

        var skImage = SKBitmap.Decode(skData);

        // Rotate based on the orientation. Customized code for each value
        switch (orientation)
        {
            // Only rotation is applied; the mirrored values share the rotation of 6, 8 and 3.
            case 5:
            case 6:
                skImage = RotateImage(skImage, 90);
                break;
            case 7:
            case 8:
                skImage = RotateImage(skImage, -90);
                break;
            case 3:
            case 4:
                skImage = RotateImage(skImage, 180);
                break;
            default:
                // Any other orientation value, do nothing
                break;
        }

        var width = skImage.Width;
        var height = skImage.Height;
        var resize = false;

        // Bail with the original image if it's already under the maximum size
        // If it's smaller than the max size we don't need to resize
        // The min size will be caught by the API (or at least returned by the API)
        if (skImage.Width <= skImage.Height && skImage.Height > ImageResizeConstraint)
        {
            // Scales by the longer side, e.g. 3000x4000 becomes 900x1200.
            width = (int)(skImage.Width * (ImageResizeConstraint / skImage.Height));
            height = (int)ImageResizeConstraint;
            resize = true;
        }
        else if (skImage.Width > skImage.Height && skImage.Width > ImageResizeConstraint)
        {
            width = (int)ImageResizeConstraint;
            height = (int)(skImage.Height * (ImageResizeConstraint / skImage.Width));
            resize = true;
        }

        if (resize)
        {
            // SKFilterQuality.None resizes without smoothing.
            skImage = skImage.Resize(new SKImageInfo(width, height), SKFilterQuality.None);
        }

        // Encode the rotated image and save it to the stream
        using var updatedImageStream = new MemoryStream();
        {
            // Always JPEG at quality 80, whatever the input format.
            using var skEncodedImage = skImage.Encode(SKEncodedImageFormat.Jpeg, 80);
            skEncodedImage.SaveTo(updatedImageStream);
            updatedImageStream.Position = 0;

            // Reset the EXIF orientation to normal on the image. Starts with JPEG because we know that's the file type we want to send to the API
            MemoryStream finalImageStream = new MemoryStream();
            {
                try
                {
                    // The pixels are already upright, so the tag becomes 1 to stop viewers
                    // rotating again.
                    var exifData = new ExifData(updatedImageStream);
                    //Assign updatedImageStream to exifdata during save to works correctly
                    updatedImageStream.Position = 0;
                    exifData.SetTagValue(ExifTag.Orientation, 1, ExifTagType.UShort);
                    exifData.Save(updatedImageStream, finalImageStream);
                    finalImageStream.Position = 0;
                }
                catch (ExifException)
                {
                    updatedImageStream.Position = 0;
                    // Falls back to the encoded bytes with their EXIF unchanged.
                    finalImageStream = updatedImageStream;
                    //Using the default value
                }
            }

            // A file of the same name in the cache directory is overwritten.
            var imageFilePath = Path.Combine(FileSystem.CacheDirectory, fileResult.FileName);
            using (var imageFileStream = File.Create(imageFilePath))
            {
                await finalImageStream.CopyToAsync(imageFileStream);
                imageFileStream.Close();
                finalImageStream.Close();

                //Clean up.
                skImage.Dispose();

                return imageFilePath;
            }
        }
    }

    /// <summary>
    /// Draws the bitmap rotated about its center onto a canvas sized to the rotated bounds; ±90
    /// swaps sides, e.g. 4000x3000 becomes 3000x4000.
    /// </summary>
    private static SKBitmap RotateImage(SKBitmap bitmap, double angle)
    {
        var rotationOffset = Math.PI * angle / 180.0;
        var sine = (float)Math.Abs(Math.Sin(rotationOffset));
        var cosine = (float)Math.Abs(Math.Cos(rotationOffset));
        var originalWidth = bitmap.Width;
        var originalHeight = bitmap.Height;
        var rotatedWidth = (int)(cosine * originalWidth + sine * originalHeight);
        var rotatedHeight = (int)(cosine * originalHeight + sine * originalWidth);

        var rotatedBitmap = new SKBitmap(rotatedWidth, rotatedHeight);

        using (var surface = new SKCanvas(rotatedBitmap))
        {
            surface.Clear();
            surface.Translate(rotatedWidth / 2, rotatedHeight / 2);
            surface.RotateDegrees((float)angle);
            surface.Translate(-originalWidth / 2, -originalHeight / 2);
            surface.DrawBitmap(bitmap, new SKPoint());
        }

        return rotatedBitmap;
    }
}
