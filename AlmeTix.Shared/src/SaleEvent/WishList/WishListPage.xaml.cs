/*
 * Builds the wish list page in code: a collection view bound to WishList, with a bound header and
 * empty view, under an input-transparent layer that holds the add-to-bag notification.
 */
using System;
using AlmeTix.Shared.AddToBagNotification;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Converter = AlmeTix.Shared.Converters.CurrentSizeToTextConverter;
namespace AlmeTix.Shared.SaleEvent.WishList
{
    public partial class WishListPage : ContentPage
    {
        private void InitializeComponent()
        {
            var wishListCollectionView = new CollectionView();
            var contentGrid = new Grid();

            if (StyleId == null)
            {
                StyleId = "Root";
            }
            if (wishListCollectionView.StyleId == null)
            {
                wishListCollectionView.StyleId = "WishListCollectionView";
            }
            Root = this;
            WishListCollectionView = wishListCollectionView;

            Resources.Add("CurrentSizeToTextConverter", new Converter());
            var wishListItemDataTemplate = new DataTemplate(LoadWishListItemTemplate);
            Resources.Add("WishListItemDataTemplate", wishListItemDataTemplate);

            wishListCollectionView.AutomationId = "WishListCollectionView";
            wishListCollectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("WishList"));
            wishListCollectionView.ItemTemplate = (DataTemplate)StaticResource("WishListItemDataTemplate");
            wishListCollectionView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
            wishListCollectionView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;

            var headerLayout = new StackLayout
            {
                AutomationId = "WishListHeader",
                Spacing = 0d
            };

            var headerGrid = new Grid
            {
                Padding = new Thickness(16d, 12d),
                RowSpacing = 2d
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var titleLabel = new Label { AutomationId = "VIPFavouritesTitleLabel" };
            AutomationProperties.SetIsInAccessibleTree(titleLabel, true);
            Grid.SetColumn(titleLabel, 0);
            titleLabel.SetBinding(Label.TextProperty, new Binding("HeaderText"));
            titleLabel.FontFamily = (string)StaticResource("FontMedium");
            titleLabel.SetBinding(Label.FontSizeProperty, DynamicFontSize(16d));
            headerGrid.Children.Add(titleLabel);

            var countLabel = new Label { AutomationId = "FavouritesCountLabel" };
            AutomationProperties.SetIsInAccessibleTree(countLabel, true);
            Grid.SetColumn(countLabel, 1);
            countLabel.SetBinding(Label.TextProperty, new Binding("HeaderCountText"));
            countLabel.FontFamily = (string)StaticResource("FontMedium");
            countLabel.TextColor = (Color)StaticResource("SecondaryTextColor");
            countLabel.SetBinding(Label.FontSizeProperty, DynamicFontSize(16d));
            headerGrid.Children.Add(countLabel);

            var descriptionLabel = new Label { AutomationId = "FavouritesDescriptionLabel" };
            AutomationProperties.SetIsInAccessibleTree(descriptionLabel, true);
            Grid.SetRow(descriptionLabel, 1);
            Grid.SetColumnSpan(descriptionLabel, 2);
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("SubHeaderText"));
            descriptionLabel.FontFamily = (string)StaticResource("FontRegular");
            descriptionLabel.SetBinding(Label.FontSizeProperty, DynamicFontSize(12d));
            headerGrid.Children.Add(descriptionLabel);

            headerLayout.Children.Add(headerGrid);

            var divider = new BoxView
            {
                HeightRequest = 1d,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            divider.Color = (Color)StaticResource("DividerColor");
            headerLayout.Children.Add(divider);

            wishListCollectionView.Header = headerLayout;

            var emptyGrid = new Grid { Margin = new Thickness(16d) };
            var emptyLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Center,
                LineHeight = 1.1,
                Padding = new Thickness(16d),
                Margin = new Thickness(16d)
            };
            emptyLabel.SetBinding(Label.TextProperty, new Binding("EmptyListText"));
            emptyLabel.TextColor = (Color)StaticResource("PrimaryTextColor");
            emptyLabel.FontFamily = (string)StaticResource("FontLight");
            emptyLabel.SetBinding(Label.FontSizeProperty, DynamicFontSize(14d));
            emptyLabel.BackgroundColor = (Color)StaticResource("BackgroundDefaultColor");
            emptyGrid.Children.Add(emptyLabel);

            wishListCollectionView.EmptyView = emptyGrid;
            contentGrid.Children.Add(wishListCollectionView);

            var notificationLayout = new AbsoluteLayout
            {
                InputTransparent = true,
                CascadeInputTransparent = false
            };
            AbsoluteLayout.SetLayoutFlags(notificationLayout, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(notificationLayout, new Rectangle(1d, 1d, 1d, 1d));

            var notificationView = new AddToBagNotificationContainerView();
            AbsoluteLayout.SetLayoutFlags(notificationView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(notificationView, new Rectangle(1d, 1d, 1d, 1d));
            notificationView.SetBinding(AddToBagNotificationContainerView.NotificationProperty, new Binding("AddToBagNotification"));
            notificationView.SetBinding(AddToBagNotificationContainerView.ViewBagCommandProperty, new Binding("ViewBagCommand"));
            notificationView.SetBinding(AddToBagNotificationContainerView.CheckoutCommandProperty, new Binding("CheckoutCommand"));
            notificationLayout.Children.Add(notificationView);

            contentGrid.Children.Add(notificationLayout);

            Content = contentGrid;
        }

        private object StaticResource(string key)
        {
            // Page resources are checked before application ones, so the item template registered
            // above is found here.
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }

        private static BindingBase DynamicFontSize(double size)
        {
            var extension = new DynamicFontSizeExtension { Size = size };
            // The extension is asked for its binding with no service provider.
            return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
        }
    }
}
