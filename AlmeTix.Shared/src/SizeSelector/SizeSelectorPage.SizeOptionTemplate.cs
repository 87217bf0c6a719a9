/*
 * Builds in code the row shown for one size option, with every element bound to a binding context
 * that exposes SizeOption's Text, Status, IsSelected and IsEnabled. Converters and colors come
 * from GetResource, which checks the page's own resources first and then the application's. Column
 * 0 holds two radio images whose IsVisible bindings are opposites on IsSelected. When selected,
 * the fixed active image shows. Otherwise, the other image shows, with its source picked from
 * IsEnabled by a converter. The inner grid's padding follows the page's
 * BindingContext.SafeAreaPadding, not the row's own binding context.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.SizeSelector
{
    [XamlFilePath("SizeSelector/SizeSelectorPage.xaml")]
    public partial class SizeSelectorPage : ContentPage, ISizeSelectorPageListener
    {
        // Row template for a single size option
        private View CreateSizeOptionTemplate()
        {
            // Android gets 1 unit of spacing and every other platform gets 0. The same value sets
            // both the outer stack's spacing and the grid's row spacing below.
            double platformSpacing = Device.RuntimePlatform == Device.Android ? 1d : 0d;

            // The column is created ahead of the layout so its Width can be bound before it joins
            // ColumnDefinitions. It becomes the fifth column, the one that takes the end of the
            // status label.
            var statusColumn = new ColumnDefinition();
            // The width follows Status through the converter, so the last column's size depends on
            // whether the option has status text.
            statusColumn.SetBinding(ColumnDefinition.WidthProperty, nameof(SizeOption.Status), converter: GetResource<IValueConverter>("HasTextToColumnWidthConverter"));

            // The 64 height request fits the grid's rows on Android: 62 content plus 1 divider
            // plus 1 row spacing. On other platforms the rows total 63.
            return new StackLayout
            {
                BackgroundColor = Color.White,
                HeightRequest = 64,
                Spacing = platformSpacing,
                Children =
                {
                    new Grid
                    {
                        // Row 0 holds the tap button and the content grid, which are drawn in
                        // order in the same cell. Row 1 holds the one-unit divider. The IsEnabled
                        // binding on this grid follows the option's IsEnabled.
                        HeightRequest = 64,
                        Padding = 0,
                        Margin = 0,
                        BackgroundColor = new Color(1, 1, 1, 1),
                        RowSpacing = platformSpacing,
                        VerticalOptions = LayoutOptions.Center,
                        RowDefinitions =
                        {
                            new RowDefinition { Height = 62 },
                            new RowDefinition { Height = 1 }
                        },
                        Children =
                        {
                            new Button
                            {
                                // The button is the first child of row 0, so the content grid is
                                // drawn over it while the button fills the whole row. It is
                                // removed from the accessibility tree so only the labels are read
                                // out.
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                BackgroundColor = Color.Transparent
                            }.Invoke(button => AutomationProperties.SetIsInAccessibleTree(button, false)),

                            new Grid
                            {
                                HeightRequest = 62,
                                Margin = new Thickness(16, 0),
                                ColumnDefinitions =
                                {
                                    new ColumnDefinition { Width = GridLength.Auto },
                                    new ColumnDefinition { Width = 65 },
                                    new ColumnDefinition { Width = GridLength.Auto },
                                    new ColumnDefinition { Width = GridLength.Star },
                                    statusColumn
                                },
                                Children =
                                {
                                    new Label
                                    {
                                        // The title spans the fixed 65-wide column and the auto
                                        // column after it. The status label spans the star column
                                        // and the bound status column.
                                        AutomationId = "SizeTitleLabel"
                                    }.Column(1).ColumnSpan(2)
                                     .Bind(AutomationProperties.HelpTextProperty, nameof(SizeOption.IsSelected), converter: GetResource<IValueConverter>("IsSelectedOptionAccessibility"))
                                     .Bind(Label.TextProperty, nameof(SizeOption.Text))
                                     .Bind(Label.TextColorProperty, nameof(SizeOption.IsEnabled), converter: GetResource<IValueConverter>("ChangeTextColorWhenIsEnabledConverter"))
                                     .Bind(VisualElement.StyleProperty, nameof(SizeOption.IsSelected), converter: GetResource<IValueConverter>("IsSelectedToSizeStyleConverter")),

                                    new Label
                                    {
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        AutomationId = "SizeStatusLabel"
                                    }.Column(3).ColumnSpan(2)
                                     .Bind(Label.TextProperty, nameof(SizeOption.Status))
                                     .Bind(Label.TextColorProperty, nameof(SizeOption.IsEnabled), converter: GetResource<IValueConverter>("ChangeTextColorWhenIsEnabledConverter"))
                                     .Bind(VisualElement.StyleProperty, nameof(SizeOption.IsSelected), converter: GetResource<IValueConverter>("IsSelectedToStyleConverter")),

                                    new Image
                                    {
                                        WidthRequest = 20,
                                        HeightRequest = 20
                                    }.Column(0)
                                     .Bind(VisualElement.IsVisibleProperty, nameof(SizeOption.IsSelected), converter: GetResource<IValueConverter>("ReverseBoolConverter"))
                                     .Bind(Image.SourceProperty, nameof(SizeOption.IsEnabled), converter: GetResource<IValueConverter>("ChangeRadioButtonToDisabledOrNotSelectedConverter")),

                                    new Image
                                    {
                                        Source = "radio_active.png",
                                        WidthRequest = 20,
                                        HeightRequest = 20
                                    }.Column(0)
                                     .Bind(VisualElement.IsVisibleProperty, nameof(SizeOption.IsSelected)),
                                }
                            }.Bind(Xamarin.Forms.Layout.PaddingProperty, "BindingContext.SafeAreaPadding", BindingMode.OneWay, source: this),

                            new BoxView
                            {
                                HeightRequest = 1,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Color = GetResource<Color>("DividerColor")
                            }.Row(1),
                        }
                    }.Bind(VisualElement.IsEnabledProperty, nameof(SizeOption.IsEnabled)),
                }
            };
        }

        /// <summary>
        /// Resolves a key by looking in the page's Resources first and falling back to the
        /// application-wide dictionary.
        /// </summary>
        private T GetResource<T>(string key)
        {
            // A key found here shadows one of the same name in the application resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;

            // If the key is missing from both dictionaries, this indexer lookup fails. If the
            // stored value is not a T, the cast fails.
            return (T)Application.Current.Resources[key];
        }
    }
}
