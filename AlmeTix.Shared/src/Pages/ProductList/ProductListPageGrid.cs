/*
 * Lays out one product cell as a grid of two columns and seven rows, with sizes taken from a
 * shared IProductListPageGridProperties object. The constructor creates the rows and columns
 * without sizes. They only get their sizes when the binding context changes, so LayoutProperties
 * and IsSetItem, both one-time bindable properties, must be set by then.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.ProductList
{
    public class ProductListPageGrid : Grid
    {
        public static readonly BindableProperty LayoutPropertiesProperty =
            BindableProperty.Create(nameof(LayoutProperties), typeof(IProductListPageGridProperties),
                typeof(ProductListPageGrid), defaultBindingMode: BindingMode.OneTime);

        public static readonly BindableProperty IsSetItemProperty =
            BindableProperty.Create(nameof(IsSetItem), typeof(bool),
                typeof(ProductListPageGrid), false, BindingMode.OneTime);

        /// <summary>
        /// Creates exactly the two columns and seven rows that OnBindingContextChanged indexes;
        /// with fewer, those index lookups would throw.
        /// </summary>
        public ProductListPageGrid()
        {
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition());

            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition());
            RowSpacing = 0;
            
            Padding = new Thickness(16, 4, 16, 0);
        }

        public IProductListPageGridProperties LayoutProperties
        {
            get => (IProductListPageGridProperties) GetValue(LayoutPropertiesProperty);
            set => SetValue(LayoutPropertiesProperty, value);
        }

        public bool IsSetItem
        {
            get => (bool) GetValue(IsSetItemProperty);
            set => SetValue(IsSetItemProperty, value);
        }

        /// <summary>
        /// LayoutProperties is read here without a null check. Rows 3 and 4 both take
        /// SetItemRowHeight, and the second column is fixed at 32 whatever the properties hold.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            ColumnDefinitions[0].Width = LayoutProperties.ColumnOneWidth;
            ColumnDefinitions[1].Width = 32;

            RowDefinitions[0].Height = LayoutProperties.ImageRowHeight;
            RowDefinitions[1].Height = LayoutProperties.FavouriteRowHeight;
            RowDefinitions[2].Height = LayoutProperties.DescriptionRowHeight;
            RowDefinitions[3].Height = LayoutProperties.SetItemRowHeight;
            RowDefinitions[4].Height = LayoutProperties.SetItemRowHeight;

            // A set item gets a 20-high row 5 and the item spacing in row 6. Any other item takes
            // the spacing in row 5 and collapses row 6 to 0, so both cases end with the same
            // spacing at the bottom.
            if (IsSetItem)
            {
                RowDefinitions[5].Height = 20;
                RowDefinitions[6].Height = LayoutProperties.VerticalItemSpacing;
            }
            else
            {
                RowDefinitions[5].Height = LayoutProperties.VerticalItemSpacing;
                RowDefinitions[6].Height = 0;
            }
            
            base.OnBindingContextChanged();
        }
    }
}
