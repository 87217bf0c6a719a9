namespace ValvaVexClient.Shared
{
  using Microsoft.Extensions.DependencyInjection;
  using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

  /// <summary>
  /// Abstraction for registering a client's services, view models and Forms views.
  /// </summary>
  public interface IBootstrapper
  {
    void RegisterServices(IServiceCollection services);

    void RegisterViewModels(IViewModelProvider viewModelProvider);

    void RegisterFormsViews(IFormsViewProvider formsViewProvider);
  }
}
