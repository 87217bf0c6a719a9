using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront
{
    /// <summary>
    /// Picks, for a storefront module's view model, the Forms view registered for its type in
    /// IFormsViewProvider. One template is kept per view model type.
    /// </summary>
    public class CmsStorefrontDataTemplateSelector : DataTemplateSelector
    {
        private readonly Dictionary<Type, DataTemplate> _templates = new Dictionary<Type, DataTemplate>();
        private IFormsViewProvider _formsViewProvider;

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var viewModelType = item.GetType();
            if (!_templates.TryGetValue(viewModelType, out var template))
            {
                _formsViewProvider ??= Ioc.Default.GetRequiredService<IFormsViewProvider>();
                var formsViewProvider = _formsViewProvider;
                template = new DataTemplate(() => formsViewProvider.CreateView(viewModelType));
                _templates[viewModelType] = template;
            }

            return template;
        }
    }
}
