using System;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers.SupportProviders
{
    /// <summary>
    /// Builds the Forms view registered for a view model type, e.g. a product page component's
    /// view; the caller gives it its binding context.
    /// </summary>
    public class FormsViewProvider : BaseViewProvider, IFormsViewProvider
    {
        public FormsViewProvider(IClientSession clientSession, IServiceProvider serviceProvider)
            : base(clientSession, serviceProvider)
        {
        }

        public View CreateView(Type viewModelType)
        {
            return (View)ServiceProvider.Construct(GetViewTypeForViewModel(viewModelType));
        }
    }
}
