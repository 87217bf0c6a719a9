using System;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.Video
{
    /// <summary>
    /// A CMS teaser's video as the storefront shows it: its poster picture, filling the space the
    /// module's aspect ratio gives it (Forms here has no video player view).
    /// </summary>
    public class CmsStorefrontVideo : ContentView
    {
        public static readonly BindableProperty VideoProperty = BindableProperty.Create(
            nameof(Video), typeof(CmsModuleVideo), typeof(CmsStorefrontVideo), null,
            propertyChanged: (bindable, oldValue, newValue) => ((CmsStorefrontVideo)bindable).ShowPoster());

        public static readonly BindableProperty AspectRatioProperty = BindableProperty.Create(
            nameof(AspectRatio), typeof(AspectRatio?), typeof(CmsStorefrontVideo), null,
            propertyChanged: (bindable, oldValue, newValue) => ((CmsStorefrontVideo)bindable).InvalidateMeasure());

        private readonly Image _poster = new Image { Aspect = Aspect.AspectFill };

        public CmsStorefrontVideo()
        {
            Content = _poster;
        }

        public CmsModuleVideo Video
        {
            get => (CmsModuleVideo)GetValue(VideoProperty);
            set => SetValue(VideoProperty, value);
        }

        public AspectRatio? AspectRatio
        {
            get => (AspectRatio?)GetValue(AspectRatioProperty);
            set => SetValue(AspectRatioProperty, value);
        }

        private void ShowPoster()
        {
            _poster.Source = Uri.TryCreate(Video?.PosterPictureUrl, UriKind.Absolute, out var posterUri)
                ? ImageSource.FromUri(posterUri)
                : null;
        }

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
