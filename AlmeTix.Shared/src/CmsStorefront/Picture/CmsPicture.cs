using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.Picture
{
    /// <summary>
    /// A still CMS picture, filling the space its aspect ratio gives it.
    /// </summary>
    public class CmsPicture : CmsPictureBase
    {
        private readonly Image _image = new Image { Aspect = Aspect.AspectFill };

        public CmsPicture()
        {
            Content = _image;
        }

        public override VisualElement MediaContainer => _image;

        /// <summary>
        /// Only an absolute URI is shown; the image loads it.
        /// </summary>
        protected override Task LoadImageAsync(string uri)
        {
            if (Uri.TryCreate(uri, UriKind.Absolute, out var imageUri))
            {
                _image.Source = ImageSource.FromUri(imageUri);
                IsMediaLoaded = true;
            }
            return Task.CompletedTask;
        }
    }
}
