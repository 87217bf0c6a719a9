/*
 * Extends IViewProvider by creating a Xamarin.Forms View for a given view-model type.
 */
using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers.SupportProviders.Interfaces
{
    public interface IFormsViewProvider : IViewProvider
    {
        View CreateView(Type viewModelType);
    }
}
