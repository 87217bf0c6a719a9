using AlmeTix.Shared.Providers;
using Xamarin.Forms;

namespace Next.Droid.Providers
{
    /// <summary>
    /// The Forms pages' images: the app's drawables, by file name.
    /// </summary>
    public class FormsImageProvider : IFormsImageProvider
    {
        public bool TryGetImage(string imageFileName, out ImageSource image)
        {
            var context = Android.App.Application.Context;
            // A zero id means the app has no drawable of that name.
            image = context.Resources.GetIdentifier(imageFileName, "drawable", context.PackageName) > 0
                ? ImageSource.FromFile(imageFileName)
                : null;
            return image != null;
        }
    }
}
