using System.Collections;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// A vertical stack of one view per item of ItemsSource, made by the template the
    /// ItemTemplateSelector picks for it, with a view from DividerTemplate between each two.
    /// Rebuilt whenever the items or templates change.
    /// </summary>
    public class SimpleStackWithDivider : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SimpleStackWithDivider),
                propertyChanged: (b, o, n) => ((SimpleStackWithDivider)b).Build());

        public static readonly BindableProperty ItemTemplateSelectorProperty =
            BindableProperty.Create(nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(SimpleStackWithDivider),
                propertyChanged: (b, o, n) => ((SimpleStackWithDivider)b).Build());

        public static readonly BindableProperty DividerTemplateProperty =
            BindableProperty.Create(nameof(DividerTemplate), typeof(DataTemplate), typeof(SimpleStackWithDivider),
                propertyChanged: (b, o, n) => ((SimpleStackWithDivider)b).Build());

        public SimpleStackWithDivider()
        {
            Spacing = 0;
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            set => SetValue(ItemTemplateSelectorProperty, value);
        }

        public DataTemplate DividerTemplate
        {
            get => (DataTemplate)GetValue(DividerTemplateProperty);
            set => SetValue(DividerTemplateProperty, value);
        }

        private void Build()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplateSelector == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                if (Children.Count > 0 && DividerTemplate?.CreateContent() is View divider)
                {
                    Children.Add(divider);
                }

                if (ItemTemplateSelector.SelectTemplate(item, this).CreateContent() is View view)
                {
                    view.BindingContext = item;
                    Children.Add(view);
                }
            }
        }
    }
}
