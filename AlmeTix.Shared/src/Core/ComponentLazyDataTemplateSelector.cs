using System;
using System.Collections.Generic;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.Core
{
    /// <summary>
    /// Shows each component view model in the view the forms view provider has registered for
    /// its type; one template per type, made the first time the type is met.
    /// </summary>
    public class ComponentLazyDataTemplateSelector : DataTemplateSelector
    {
        private readonly IFormsViewProvider _formsViewProvider;
        private readonly Dictionary<Type, DataTemplate> _templates = new Dictionary<Type, DataTemplate>();

        public ComponentLazyDataTemplateSelector(IFormsViewProvider formsViewProvider)
        {
            _formsViewProvider = formsViewProvider;
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var type = item.GetType();
            if (!_templates.TryGetValue(type, out var template))
            {
                template = new DataTemplate(() => _formsViewProvider.CreateView(type));
                _templates[type] = template;
            }

            return template;
        }
    }
}
