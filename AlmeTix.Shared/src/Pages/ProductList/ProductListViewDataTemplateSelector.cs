/*
 * Chooses the cell template for each list entry and builds the cell views those templates produce.
 * Anything that is not a loaded ProductListItem gets the loading template. Loaded items are
 * checked as a set, then a special event, then a discount, with the default template last. The
 * parameterless constructor makes each template resolve a named IProductListItemView from the
 * container and pass it the selector's LayoutProperties and ProductList.
 */
using AlmeTix.Shared.ViewModels.ProductList;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.ProductList
{
    public class ProductListViewDataTemplateSelector : DataTemplateSelector
    {
        public const string LoadingTemplateName = "LoadingTemplate";
        public const string DefaultTemplateName = "DefaultTemplate";
        public const string SuitTemplateName = "SuitTemplate";
        public const string DiscountTemplateName = "DiscountTemplate";
        public const string SpecialEventTemplateName = "SpecialEventTemplate";

        public DataTemplate LoadingTemplate { get; }
        public DataTemplate DefaultTemplate { get; }
        public DataTemplate SuitTemplate { get; }
        public DataTemplate DiscountTemplate { get; }
        public DataTemplate SpecialEventTemplate { get; }
        public IProductListViewModel ProductList { get; set; }
        public IProductListPageGridProperties LayoutProperties { get; set; }

        public ProductListViewDataTemplateSelector(DataTemplate loadingTemplate, DataTemplate defaultTemplate,
            DataTemplate suitTemplate, DataTemplate discountTemplate, DataTemplate specialEventTemplate)
        {
            LoadingTemplate = loadingTemplate;
            DefaultTemplate = defaultTemplate;
            SuitTemplate = suitTemplate;
            DiscountTemplate = discountTemplate;
            SpecialEventTemplate = specialEventTemplate;
        }

        public ProductListViewDataTemplateSelector()
        {
            // The template names double as container keys. Each view reads the two selector
            // properties when it is created, not when the selector is built, so values assigned to
            // the selector later still reach new cells.
            LoadingTemplate = ResolveTemplate(LoadingTemplateName);
            DefaultTemplate = ResolveTemplate(DefaultTemplateName);
            SuitTemplate = ResolveTemplate(SuitTemplateName);
            DiscountTemplate = ResolveTemplate(DiscountTemplateName);
            SpecialEventTemplate = ResolveTemplate(SpecialEventTemplateName);
        }

        private DataTemplate ResolveTemplate(string name)
        {
            return new DataTemplate(() =>
            {
                var view = IoCContainer.Current.Resolve<IProductListItemView>(name);
                view.LayoutProperties = LayoutProperties;
                view.ProductList = ProductList;

                return view;
            });
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Null, other types and items not yet loaded all fall through to the loading template.
            DataTemplate template = LoadingTemplate;

            if (item is ProductListItem productListItem && productListItem.IsLoaded)
            {
                // The checks run in order, so an item that is both a set and discounted gets the
                // suit template.
                if (productListItem.IsItemSet)
                {
                    template = SuitTemplate;
                }
                else if (productListItem.IsSpecialEventItem)
                {
                    template = SpecialEventTemplate;
                }
                else if (productListItem.IsDiscountedItem)
                {
                    template = DiscountTemplate;
                }
                else
                {
                    template = DefaultTemplate;
                }
            }

            return template;
        }
    }
}
