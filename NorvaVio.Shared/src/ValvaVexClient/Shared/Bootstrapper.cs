/*
 * Registers this client's services, view models and Forms views through the three IBootstrapper
 * methods. RegisterServices adds dependency injection mappings to an IServiceCollection, chaining
 * the calls because each Add returns that same collection. RegisterViewModels maps view model
 * interfaces to classes on an IViewModelProvider. RegisterFormsViews pairs component view model
 * types with view types. The three methods share no state, so nothing in this class requires them
 * to run in a particular order.
 */
namespace ValvaVexClient.Shared
{
  using Microsoft.Extensions.DependencyInjection;
  using NorvaVio.Shared.AddToBagNotification;
  using NorvaVio.Shared.Pdp;
  using NorvaVio.Shared.Plp;
  using NorvaVio.Shared.PriceHistorySummary;
  using NorvaVio.Shared.Providers;
  using NorvaVio.Shared.Resources;
  using NorvaVio.Shared.Services;
  using NorvaVio.Shared.ViewModels;
  using AlmeTix.Shared.AddToBagNotification;
  using AlmeTix.Shared.DependencyInjection;
  using AlmeTix.Shared.Pdp;
  using AlmeTix.Shared.Plp;
  using AlmeTix.Shared.PriceHistorySummary;
  using AlmeTix.Shared.Providers;
  using AlmeTix.Shared.Providers.Interfaces;
  using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
  using AlmeTix.Shared.Resources;
  using AlmeTix.Shared.Services;
  using AlmeTix.Shared.Services.Interfaces;
  using AlmeTix.Shared.ViewModels;
  using AlmeTix.Shared.ViewModels.Interfaces;

  /// <summary>
  /// Default implementation of an abstraction for registering services.
  /// </summary>
  public class Bootstrapper : IBootstrapper
  {
    /// <inheritdoc/>
    public void RegisterServices(IServiceCollection services)
    {
      // Only the PLP data template selector is transient, so each resolve builds a new one; every
      // other entry in this chain is a singleton. For example, ProductTitleService is built once
      // and keeps the feature, app value and string format providers it receives for the
      // container's lifetime. IAppValueProvider and IStringFormatProvider are registered in this
      // same chain.
      services
        .AddTransient<IPlpDataTemplateSelector, PlpDataTemplateSelector>()
        .AddSingleton<AlmeTix.Shared.SaleEvent.Banners.IBannerService, AlmeTix.Shared.SaleEvent.Banners.BannerService>()
        .AddSingleton<IProductTitleService, ProductTitleService>()
        .AddSingleton<IColorResources, ColorResources>()
        .AddSingleton<IStyleResources, StyleResources>()
        .AddSingleton<IPdpImageSetService, PdpImageSetService>()
        .AddSingleton<IPdpAccessibilityService, PdpAccessibilityService>()
        .AddSingleton<IPlpAccessibilityService, DefaultPlpAccessibilityService>()
        .AddSingleton<ICountryProvider, CountryProvider>()
        .AddSingleton<IStringFormatProvider, StringFormatProvider>()
        .AddSingleton<IAppValueProvider, AppValueProvider>()
        .AddSingleton<IStringProvider, NorvaVio.Shared.Providers.StringProvider>()
        .AddSingleton<UserProfileService<UserProfile>>(
          typeof(IUserProfileService<UserProfile>),
          typeof(IUserProfileService),
          typeof(IUserProfileSetupService));
    }

    /// <inheritdoc/>
    public void RegisterViewModels(IViewModelProvider viewModelProvider)
    {
      viewModelProvider.Register<IHomeFooterViewModel, HomeFooterViewModel>();
      viewModelProvider.Register<IStoreDetailsViewModel, StoreDetailsViewModel>();
    }

    /// <inheritdoc/>
    public void RegisterFormsViews(IFormsViewProvider formsViewProvider)
    {
      // Each call passes the view model type first and the view that displays it second.
      formsViewProvider.Register(typeof(ColorComponentViewModel), typeof(ColorView));
      formsViewProvider.Register(typeof(ProductInfoComponentViewModel), typeof(ProductInfoView));
      formsViewProvider.Register(typeof(SizeComponentViewModel), typeof(SizeView));
      formsViewProvider.Register(typeof(ProductFormComponentViewModel), typeof(ProductFormView));
      formsViewProvider.Register(typeof(SetItemProductInfoComponentViewModel), typeof(SetItemProductInfoView));
      formsViewProvider.Register(typeof(EnhancedDescriptionComponentViewModel), typeof(EnhancedDescriptionView));
      formsViewProvider.Register(typeof(PremiumBrandsHeaderComponentViewModel), typeof(PremiumBrandsHeaderView));
      formsViewProvider.Register(typeof(AddToBagNotificationViewModel), typeof(AddToBagNotificationView));
      formsViewProvider.Register(typeof(PriceHistorySummaryViewModel), typeof(PriceHistorySummaryView));
    }
  }
}
