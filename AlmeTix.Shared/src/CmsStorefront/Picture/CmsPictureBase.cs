using System.Threading.Tasks;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Extensions;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.Picture
{
    /// <summary>
    /// A CMS picture view: setting Picture loads its Url through LoadImageAsync, and the view keeps
    /// the AspectRatio the module gives it.
    /// </summary>
    public abstract class CmsPictureBase : ContentView
    {
        public static readonly BindableProperty PictureProperty = BindableProperty.Create(
            nameof(Picture), typeof(CmsModulePicture), typeof(CmsPictureBase), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                if (newValue is CmsModulePicture picture)
                {
                    ((CmsPictureBase)bindable).LoadImageAsync(picture.Url).FireAndForget();
                }
            });

        public static readonly BindableProperty AspectRatioProperty = BindableProperty.Create(
            nameof(AspectRatio), typeof(AspectRatio?), typeof(CmsPictureBase), null,
            propertyChanged: (bindable, oldValue, newValue) => ((CmsPictureBase)bindable).InvalidateMeasure());

        public CmsModulePicture Picture
        {
            get => (CmsModulePicture)GetValue(PictureProperty);
            set => SetValue(PictureProperty, value);
        }

        public AspectRatio? AspectRatio
        {
            get => (AspectRatio?)GetValue(AspectRatioProperty);
            set => SetValue(AspectRatioProperty, value);
        }

        public bool IsMediaLoaded { get; protected set; }

        /// <summary>
        /// The view that shows the loaded picture.
        /// </summary>
        public abstract VisualElement MediaContainer { get; }

        protected abstract Task LoadImageAsync(string uri);

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            if (AspectRatio is { } aspectRatio && !double.IsInfinity(widthConstraint))
            {
                return new SizeRequest(new Size(widthConstraint, aspectRatio.GetHeightFromWidth(widthConstraint)));
            }

            return base.OnMeasure(widthConstraint, heightConstraint);
        }
    }
}
