/*
 * Glide request listener that, once an image has loaded, turns the bitmap height from pixels into
 * dips and passes it to a PlpViewManager and a SearchViewModel. This keeps the view layout and the
 * view model agreeing on the branded header height. Both callbacks return false, which under
 * Glide's listener contract lets Glide go on to put the resource into the target itself.
 */
using Android.Graphics.Drawables;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Request.Target;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Fragments.SearchResults;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers.SupportProviders;
using IRequestListener = Bumptech.Glide.Request.IRequestListener;

namespace Next.Droid.Helpers
{
    public class BrandedAdapterGlideRequestListener : Java.Lang.Object, IRequestListener
    {
        private readonly PlpViewManager _plpViewManager;
        private readonly SearchViewModel _searchViewModel;
        /// <summary>
        /// Resolved from the container as soon as an instance is constructed, so the converter must
        /// be registered before any listener is created.
        /// </summary>
        private readonly IPixelDipConverterProvider _pixelDipConverterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();

        public BrandedAdapterGlideRequestListener(PlpViewManager plpViewManager, SearchViewModel searchViewModel)
        {
            _plpViewManager = plpViewManager;
            _searchViewModel = searchViewModel;
        }

        public bool OnLoadFailed(GlideException exception, Java.Lang.Object model, ITarget target, bool isFirstResource)
        {
            return false;
        }

        public bool OnResourceReady(Java.Lang.Object resource, Java.Lang.Object model, ITarget target, DataSource dataSource, bool isFirstResource)
        {
            // The resource must be a BitmapDrawable; the as-cast gives null for any other drawable
            // type, and reading Bitmap then throws.
            var height = _pixelDipConverterProvider.GetDipsFromPixel((float) (resource as BitmapDrawable).Bitmap.Height);

            _plpViewManager.SetBrandedImageHeight(height);
            _searchViewModel.UpdateBrandedHeaderHeight(height);
            return false;
        }
    }
}
