/*
 * Derives the image URLs a lightbox shows from one thumbnail URL, keeping the original as
 * DefaultImage.
 */
using System;
using System.Windows.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.ObjectModel;

namespace AlmeTix.Shared.ShoppingBag;

public class LightboxViewModel : ObservableObject, IHasCloseCommand
{
    public string DefaultImage { get; }

    public string Image { get; }

    public string FallbackImage { get; }

    public ICommand CloseCommand { get; set; }

    public LightboxViewModel(string image)
    {
        DefaultImage = image;
        // Only absolute URLs whose host ends in .shopfront have that host swapped for a fixed
        // host.
        if (Uri.TryCreate(image, UriKind.Absolute, out var uri) && uri.Host.EndsWith(".shopfront", StringComparison.OrdinalIgnoreCase))
        {
            image = image.Replace(uri.Host, "xcdn.shopfront.example");
        }

        // For example, .../AltItemThumb/a.jpg yields FallbackImage .../AltItemZoom/a.jpg and Image
        // .../iphoneZoom/a.jpg.
        FallbackImage = image.Replace("/AltItemThumb/", "/AltItemZoom/", StringComparison.OrdinalIgnoreCase);
        Image = image.Replace("/AltItemThumb/", "/iphoneZoom/", StringComparison.OrdinalIgnoreCase);
    }
}
