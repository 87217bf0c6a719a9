using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.CmsBanner
{
    /// <summary>
    /// Binding context of the CMS banner a page shows; CmsPageId names the CMS page it shows.
    /// </summary>
    public class CmsBannerViewModel : BaseViewModel
    {
        private string _cmsPageId;
        public string CmsPageId
        {
            get => _cmsPageId;
            set => SetProperty(ref _cmsPageId, value);
        }
    }
}
