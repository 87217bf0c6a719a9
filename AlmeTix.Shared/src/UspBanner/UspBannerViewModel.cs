using System.Threading.Tasks;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms;

namespace AlmeTix.Shared.UspBanner
{
    /// <summary>
    /// The USP banner: the storefront content and background colour IUspBannerService has cached
    /// (see <see cref="UspBannerView"/>). Read when made and again on InitAsync.
    /// </summary>
    public class UspBannerViewModel : BaseViewModel
    {
        private readonly IUspBannerService _uspBannerService;
        private ICmsStorefrontViewModel _cmsStorefrontViewModel;
        private Color _backgroundColor;

        public UspBannerViewModel(IUspBannerService uspBannerService)
        {
            _uspBannerService = uspBannerService;
            LoadCachedContent();
        }

        public ICmsStorefrontViewModel CmsStorefrontViewModel
        {
            get => _cmsStorefrontViewModel;
            private set => SetProperty(ref _cmsStorefrontViewModel, value);
        }

        public Color BackgroundColor
        {
            get => _backgroundColor;
            private set => SetProperty(ref _backgroundColor, value);
        }

        public override Task InitAsync()
        {
            LoadCachedContent();
            return base.InitAsync();
        }

        private void LoadCachedContent()
        {
            var (model, backgroundColor) = _uspBannerService.GetCachedContent();
            CmsStorefrontViewModel = model;
            // No colour cached leaves the banner's background unset.
            BackgroundColor = string.IsNullOrEmpty(backgroundColor) ? Color.Default : Color.FromHex(backgroundColor);
        }
    }
}
