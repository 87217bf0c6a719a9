/*
 * Declares a factory that creates view models by type, optionally with parameters, plus Register,
 * which maps an interface to its implementing class.
 */
namespace AlmeTix.Shared.Providers.SupportProviders.Interfaces
{
    public interface IViewModelProvider
    {
        TViewModel CreateViewModel<TViewModel>() where TViewModel : class;

        TViewModel CreateViewModel<TViewModel>(params object[] parameters) where TViewModel : class;

        void Register<TViewModelInterface, TViewModel>() where TViewModel : class, TViewModelInterface;
    }
}
