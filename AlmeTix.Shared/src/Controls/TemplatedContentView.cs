using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// Shows one item with the view its ItemTemplateSelector picks for it; the view's binding
    /// context is the item. The view is built again whenever the item or the selector changes;
    /// a null item, or a selector that picks nothing, leaves it empty.
    /// </summary>
    public class TemplatedContentView : ContentView
    {
        public static readonly BindableProperty ItemProperty = BindableProperty.Create(
            nameof(Item), typeof(object), typeof(TemplatedContentView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TemplatedContentView)bindable).UpdateContent());

        public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.Create(
            nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(TemplatedContentView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TemplatedContentView)bindable).UpdateContent());

        public object Item
        {
            get => GetValue(ItemProperty);
            set => SetValue(ItemProperty, value);
        }

        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            set => SetValue(ItemTemplateSelectorProperty, value);
        }

        private void UpdateContent()
        {
            var item = Item;
            var template = item == null ? null : ItemTemplateSelector?.SelectTemplate(item, this);
            if (template?.CreateContent() is View view)
            {
                view.BindingContext = item;
                Content = view;
            }
            else
            {
                Content = null;
            }
        }
    }
}
