/*
 * Picks the item template for the product list. Loading placeholders get fixed two-pane or
 * three-pane views, and every other item gets a view of type T built through the service provider.
 * Height calculation reuses the same choice without a container.
 */
using System;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Plp.Item;
using Xamarin.Forms;

namespace AlmeTix.Shared.Plp
{
    public class DefaultPlpDataTemplateSelector<T> : DataTemplateSelector, IPlpDataTemplateSelector
        where T : class, IPlpItemView
    {
        private DataTemplate LoadingTemplateTwoPane { get; }
        private DataTemplate LoadingTemplateThreePane { get; }
        private DataTemplate DefaultTemplate { get; }

        public DefaultPlpDataTemplateSelector(IServiceProvider serviceProvider)
        {
            LoadingTemplateTwoPane = new DataTemplate(() => new DefaultTwoPanePlpItemView());
            LoadingTemplateThreePane = new DataTemplate(() => new DefaultThreePanePlpItemView());
            // Each use of this template constructs a new T through the service provider, so T's
            // dependencies are injected per view.
            DefaultTemplate = new DataTemplate(() => serviceProvider.Construct<T>());
        }

        /// <summary>
        /// The selection ignores the container, so null is allowed here.
        /// </summary>
        public DataTemplate OnSelectTemplateForHeightCalculation(BasePlpItem plpItem)
        {
            return OnSelectTemplate(plpItem, null);
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The first matching case wins, so the sale-event loading check runs before the
            // general loading check.
            return item switch
            {
                LoadingSaleEventPlpItem loadingSaleEventPlpItem => LoadingTemplateThreePane,
                LoadingPlpItem loadingPlpItem => LoadingTemplateTwoPane,

                _ => DefaultTemplate
            };
        }
    }
}
