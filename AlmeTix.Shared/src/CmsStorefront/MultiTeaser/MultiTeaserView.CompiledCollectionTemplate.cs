/*
 * Builds, in code, a data template for a teaser collection: a vertical stack with a title label
 * above a horizontally scrolling row of items. Each property is bound by name to a
 * MultiTeaserViewModel member of the binding context. The title's font family comes from a view or
 * application resource. Its size binding is made by running DynamicFontSizeExtension directly,
 * with a service provider that names the label's FontSize as the target.
 */
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiTeaserView : ContentView
    {
        public MultiTeaserView()
        {
            InitializeComponent();
        }

        private DataTemplate CreateCollectionTemplate()
        {
            // The factory runs each time the template is used, so every use gets its own fresh
            // views.
            return new DataTemplate(() =>
            {
                var container = new StackLayout();
                container.SetBinding(View.MarginProperty, nameof(MultiTeaserViewModel.Margin));

                var titleLabel = new Label();
                titleLabel.SetBinding(Label.TextProperty, nameof(MultiTeaserViewModel.CollectionTitle));
                titleLabel.FontFamily = (string)FindResource("FontMedium");
                // The base size of 16 goes to the extension, which returns a binding rather than a
                // fixed number.
                titleLabel.SetBinding(Label.FontSizeProperty, ProvideFontSize(titleLabel, container, 16d));
                container.Children.Add(titleLabel);

                var scrollView = new ScrollView
                {
                    Orientation = ScrollOrientation.Horizontal,
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Never
                };

                var itemsLayout = new StackLayout();
                itemsLayout.SetBinding(Layout.PaddingProperty, nameof(MultiTeaserViewModel.Padding));
                itemsLayout.Orientation = StackOrientation.Horizontal;
                itemsLayout.SetBinding(StackLayout.SpacingProperty, nameof(MultiTeaserViewModel.HorizontalSpacing));
                itemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(MultiTeaserViewModel.Items));
                // Each element of Items is shown with the template from CreateTeaserItemTemplate.
                BindableLayout.SetItemTemplate(itemsLayout, CreateTeaserItemTemplate());

                scrollView.Content = itemsLayout;
                container.Children.Add(scrollView);
                return container;
            });
        }

        /// <summary>
        /// A key in the view's own resources takes precedence over the application-wide dictionary.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private static BindingBase ProvideFontSize(Label label, StackLayout container, double size)
        {
            var serviceProvider = new XamlServiceProvider();
            // The target object comes first and its parent second, and FontSize is the property
            // being set.
            serviceProvider.Add(typeof(IProvideValueTarget),
                new SimpleValueTargetProvider(new object[] { label, container }, Label.FontSizeProperty, (INameScope)null));
            return ((IMarkupExtension<BindingBase>)new DynamicFontSizeExtension { Size = size }).ProvideValue(serviceProvider);
        }
    }
}
