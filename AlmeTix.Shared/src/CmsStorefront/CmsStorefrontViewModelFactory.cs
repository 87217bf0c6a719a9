using System;
using System.Windows.Input;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsStorefront.BabyCircularStack;
using AlmeTix.Shared.CmsStorefront.BannerAccordion;
using AlmeTix.Shared.CmsStorefront.MultiTeaser;
using AlmeTix.Shared.CmsStorefront.SocialBar;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.KeepMeInTheLoop;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront
{
    /// <summary>
    /// Builds the view model of one storefront module by its type; module types with no storefront
    /// view give null, which callers drop.
    /// </summary>
    public class CmsStorefrontViewModelFactory : ICmsStorefrontViewModelFactory
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly ICmsStorefrontActionService _actionService;

        public CmsStorefrontViewModelFactory(IServiceProvider serviceProvider, ICmsStorefrontActionService actionService)
        {
            _serviceProvider = serviceProvider;
            _actionService = actionService;
        }

        public ICmsStorefrontViewModel CreateViewModel(ICmsModule module, string price = "0")
        {
            switch (module?.ModuleType)
            {
                case CmsModuleType.Teaser when module is CmsMultiTeaserModule multiTeaser:
                    return new MultiTeaserViewModel(multiTeaser, CreateItemTappedCommand(module));
                case CmsModuleType.BabyCircularStack:
                    return new BabyCircularStackViewModel(module, CreateItemTappedCommand(module));
                case CmsModuleType.BannerAccordion:
                    return _serviceProvider.Construct<BannerAccordionViewModel>(module, price ?? "0", this);
                case CmsModuleType.KeepMeInTheLoop:
                    return _serviceProvider.Construct<KeepMeInTheLoopBannerViewModel>();
                case CmsModuleType.SocialBar:
                    return _serviceProvider.Construct<SocialBarModuleViewModel>();
                default:
                    return null;
            }
        }

        private ICommand CreateItemTappedCommand(ICmsModule module)
        {
            return new Command<CmsModuleItem>(item => _actionService.ItemTapped(module, item));
        }
    }
}
