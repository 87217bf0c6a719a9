/*
 * Builds a product list item view in code: an image carousel with overlay, badge and discount
 * banner, then a grid of swatch, prices, favourite toggle, title and rating. Resources come from
 * FindResource, and markup extensions for translation and dynamic font size are run by hand with a
 * service provider describing each target and its parents.
 */
using System;
using System.Collections.Generic;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Converters;
using AlmeTix.Shared.Effects;
using AlmeTix.Shared.Forms.MarkupExtensions;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.ItemView;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace NorvaVio.Shared.Plp
{
    public partial class PlpDefaultItemView : BasePlpItemView
    {
        /// <summary>
        /// CarouselItemConverter is added to Resources before the carousel binding looks it up, so
        /// FindResource finds it locally.
        /// </summary>
        void InitializeComponent()
        {
            var carousel = new ImageCarousel();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("Root", this);
            if (StyleId == null)
                StyleId = "Root";
            nameScope.RegisterName("MainCarouselView", carousel);
            if (carousel.StyleId == null)
                carousel.StyleId = "MainCarouselView";
            Root = this;
            MainCarouselView = carousel;

            SetBinding(AutomationProperties.NameProperty, new Binding("CurrentColor.AccessibilityLabel"));
            SetValue(Accessibility.IsAccessibilityButtonProperty, true);
            Style = (Style)FindResource("PlpItemViewStyle");
            BackgroundColor = Color.White;
            Resources.Add("CarouselItemConverter", new ItemColorsToImageCarouselItemConverter());

            var itemTap = new TapGestureRecognizer();
            itemTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoToPdpCommand", source: this));
            itemTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("CurrentColor"));
            GestureRecognizers.Add(itemTap);

            var favouriteAction = new CustomAction();
            favouriteAction.SetBinding(CustomAction.NameProperty, new Binding("BindingContext.CurrentColor.IsFavourite",
                converter: (IValueConverter)FindResource("IsFavouriteActionNameConverter"), source: this));
            favouriteAction.SetBinding(CustomAction.CommandProperty, new Binding("ToggleFavouriteCommand", source: this));
            favouriteAction.SetBinding(CustomAction.CommandParameterProperty, new Binding("BindingContext", source: this));
            SetValue(Accessibility.CustomActionProperty, favouriteAction);

            // Image carousel
            carousel.SetValue(BasePlpItemView.SectionProperty, PlpItemViewSection.Image);
            carousel.AutomationId = "SearchResultsCollViewCellImageCarouselView";
            carousel.CellBackgroundColor = (Color)FindResource("LoadingBlockColor");
            carousel.SetBinding(ImageCarousel.PositionProperty, new Binding("CurrentColorIndex", BindingMode.OneWayToSource));
            carousel.SetBinding(ImageCarousel.ItemsSourceProperty, new Binding("Colors",
                converter: (IValueConverter)FindResource("CarouselItemConverter")));
            carousel.SetBinding(ImageCarousel.ItemTappedCommandProperty, new Binding("GoToPdpCommand", source: this));
            carousel.SetBinding(ImageCarousel.ItemLongPressCommandProperty, new Binding("ProductPeekCommand", source: this));
            Children.Add(carousel);

            var imageOverlay = new PlpImageOverlay();
            imageOverlay.SetValue(BasePlpItemView.SectionProperty, PlpItemViewSection.Image);
            imageOverlay.SetBinding(PlpImageOverlay.IsPetiteProperty, new Binding("CurrentColor.IsPetite"));
            imageOverlay.SetBinding(PlpImageOverlay.IsTallProperty, new Binding("CurrentColor.IsTall"));
            Children.Add(imageOverlay);

            // "New in" badge
            var newInLabel = new Label();
            newInLabel.SetValue(BasePlpItemView.SectionProperty, PlpItemViewSection.Image);
            newInLabel.VerticalOptions = LayoutOptions.Start;
            newInLabel.HorizontalOptions = LayoutOptions.Start;
            newInLabel.Text = ((IMarkupExtension<string>)new TranslateExtension { Text = "NEW IN" })
                .ProvideValue(CreateServiceProvider(nameScope, Label.TextProperty, newInLabel, this));
            newInLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentColor.IsNewIn", BindingMode.OneTime));
            newInLabel.AutomationId = "SearchResultsCollViewCellIsNewInLabel";
            newInLabel.Padding = new Thickness(4, 1);
            newInLabel.FontSize = 12;
            newInLabel.FontFamily = (OnPlatform<string>)FindResource("FontBold");
            newInLabel.TextColor = Color.White;
            newInLabel.BackgroundColor = Color.Black;
            Children.Add(newInLabel);

            // Discount banner
            var discountImage = new Image();
            discountImage.SetValue(BasePlpItemView.SectionProperty, PlpItemViewSection.Image);
            discountImage.VerticalOptions = LayoutOptions.Start;
            discountImage.HorizontalOptions = LayoutOptions.Start;
            discountImage.SetBinding(VisualElement.WidthRequestProperty, new Binding("CurrentColor.IsBrandedMarkdownItem",
                converter: (IValueConverter)FindResource("DiscountBannerWidthRequestConverter")));
            discountImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("CurrentColor.IsBrandedMarkdownItem",
                converter: (IValueConverter)FindResource("DiscountBannerHeightRequestConverter")));
            discountImage.SetBinding(VisualElement.TranslationXProperty, new Binding("CurrentColor.IsBrandedMarkdownItem",
                converter: (IValueConverter)FindResource("DiscountBannerTranslationXYConverter")));
            discountImage.SetBinding(VisualElement.TranslationYProperty, new Binding("CurrentColor.IsBrandedMarkdownItem",
                converter: (IValueConverter)FindResource("DiscountBannerTranslationXYConverter")));
            discountImage.SetBinding(Image.SourceProperty, new Binding("CurrentColor",
                converter: (IValueConverter)FindResource("DiscountBannerImageConverter")));
            discountImage.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
            {
                Converter = (IMultiValueConverter)FindResource("AnyTrueConverter"),
                Bindings =
                {
                    new Binding("CurrentColor.IsBrandedMarkdownItem"),
                    new Binding("CurrentColor.IsDiscountedItem"),
                    new Binding("CurrentColor.IsFurtherReductions"),
                },
            });
            Children.Add(discountImage);

            // Description
            var grid = new Grid();
            grid.SetValue(BasePlpItemView.SectionProperty, PlpItemViewSection.Description);
            grid.AutomationId = "SearchResultsCollViewCellDescription";
            grid.RowSpacing = 0;
            grid.RowDefinitions.Add(new RowDefinition { Height = 14 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 36 });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 36 });

            var swatch = new NorvaVio.Shared.Controls.Swatch();
            Grid.SetRow(swatch, 0);
            Grid.SetColumnSpan(swatch, 2);
            swatch.AutomationId = "SearchResultsCollViewCellSwatch";
            swatch.SetBinding(NorvaVio.Shared.Controls.Swatch.ImagesProperty, new Binding("Colors", BindingMode.OneTime,
                (IValueConverter)FindResource("ProductListItemColorImageConverter")));
            swatch.SetBinding(NorvaVio.Shared.Controls.Swatch.PositionProperty, new Binding("Position", source: carousel));
            swatch.Margin = new Thickness(0, 2, 0, 0);
            grid.Children.Add(swatch);

            var priceLabel = new Label();
            Grid.SetRow(priceLabel, 1);
            Grid.SetColumn(priceLabel, 0);
            priceLabel.VerticalOptions = LayoutOptions.Center;
            priceLabel.HorizontalOptions = LayoutOptions.Start;
            priceLabel.AutomationId = "SearchResultsCollViewCellDefaultInfoPriceLabel";
            priceLabel.MaxLines = 1;
            priceLabel.LineBreakMode = LineBreakMode.TailTruncation;
            priceLabel.SetBinding(Label.TextColorProperty, new Binding("CurrentColor",
                converter: (IValueConverter)FindResource("CurrentPriceColorConverter")));
            priceLabel.FontFamily = (OnPlatform<string>)FindResource("FontMedium");
            priceLabel.SetBinding(Label.FontSizeProperty, CreateDynamicFontSize(14, nameScope, priceLabel, grid, this));
            priceLabel.SetBinding(Label.TextProperty, new Binding("CurrentColor.CurrentPrice"));
            priceLabel.Margin = new Thickness(0, 2, 0, 0);
            grid.Children.Add(priceLabel);

            var favouriteImage = new Image();
            Grid.SetRow(favouriteImage, 1);
            Grid.SetColumn(favouriteImage, 1);
            favouriteImage.VerticalOptions = LayoutOptions.Center;
            favouriteImage.HorizontalOptions = LayoutOptions.End;
            favouriteImage.AutomationId = "SearchResultsCollViewCellIsFavouriteButton";
            favouriteImage.SetValue(AutomationProperties.IsInAccessibleTreeProperty, true);
            favouriteImage.WidthRequest = 36;
            favouriteImage.HeightRequest = 36;
            favouriteImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentColor.ShowIsFavourite"));
            favouriteImage.SetBinding(Image.SourceProperty, new Binding("CurrentColor.IsFavourite",
                converter: (IValueConverter)FindResource("IsFavouriteImageConverter")));
            favouriteImage.Margin = new Thickness(0, 2, 0, 0);
            var favouriteTap = new TapGestureRecognizer();
            favouriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ToggleFavouriteCommand", source: this));
            favouriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            favouriteImage.GestureRecognizers.Add(favouriteTap);
            grid.Children.Add(favouriteImage);

            var wasPriceLabel = new Label();
            Grid.SetRow(wasPriceLabel, 2);
            Grid.SetColumnSpan(wasPriceLabel, 2);
            wasPriceLabel.VerticalOptions = LayoutOptions.Start;
            wasPriceLabel.AutomationId = "SearchResultsCollViewCellWasPriceLabel";
            wasPriceLabel.SetValue(AutomationProperties.IsInAccessibleTreeProperty, true);
            wasPriceLabel.MaxLines = 1;
            wasPriceLabel.LineBreakMode = LineBreakMode.TailTruncation;
            wasPriceLabel.TextColor = (Color)FindResource("TextPrimaryColor");
            wasPriceLabel.TextDecorations = TextDecorations.Strikethrough;
            wasPriceLabel.FontFamily = (OnPlatform<string>)FindResource("FontMedium");
            wasPriceLabel.SetBinding(Label.FontSizeProperty, CreateDynamicFontSize(14, nameScope, wasPriceLabel, grid, this));
            wasPriceLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentColor.WasPrice",
                converter: (IValueConverter)FindResource("HasValueConverter")));
            var wasPriceText = new MultiBinding
            {
                StringFormat = "{0} {1}",
                FallbackValue = "",
            };
            string wasText = ((IMarkupExtension<string>)new TranslateExtension { Text = "Was" })
                .ProvideValue(CreateServiceProvider(nameScope, Label.TextProperty, wasPriceText, wasPriceLabel, grid, this));
            wasPriceText.Bindings.Add(new Binding(".", BindingMode.OneTime, source: wasText) { FallbackValue = "" });
            wasPriceText.Bindings.Add(new Binding("CurrentColor.WasPrice") { FallbackValue = "" });
            wasPriceLabel.SetBinding(Label.TextProperty, wasPriceText);
            grid.Children.Add(wasPriceLabel);

            var titleLabel = new Label();
            Grid.SetRow(titleLabel, 2);
            Grid.SetColumnSpan(titleLabel, 2);
            titleLabel.SetBinding(View.MarginProperty, new Binding("CurrentColor.WasPrice",
                converter: (IValueConverter)FindResource("MarginForTitleConverter")));
            titleLabel.AutomationId = "SearchResultsCollViewCellTitleLabel";
            titleLabel.SetBinding(Label.MaxLinesProperty, new Binding("CurrentColor",
                converter: (IValueConverter)FindResource("MaxLinesForTitleConverter")));
            titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            titleLabel.Padding = new Thickness(0, 8, 0, 4);
            titleLabel.TextColor = (Color)FindResource("TextPrimaryColor");
            titleLabel.FontFamily = (OnPlatform<string>)FindResource("FontRegular");
            titleLabel.SetBinding(Label.FontSizeProperty, CreateDynamicFontSize(14, nameScope, titleLabel, grid, this));
            titleLabel.SetBinding(Label.TextProperty, new Binding("CurrentColor.Title"));
            grid.Children.Add(titleLabel);

            var ratingView = new RatingView();
            Grid.SetRow(ratingView, 3);
            Grid.SetColumnSpan(ratingView, 2);
            ratingView.HeightRequest = 12;
            ratingView.AutomationId = "SearchResultsCollViewCellRatingView";
            ratingView.SetBinding(RatingView.ValueProperty, new Binding("CurrentColor.AverageRating"));
            ratingView.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentColor.ShowRating"));
            grid.Children.Add(ratingView);

            Children.Add(grid);
        }

        /// <summary>
        /// Checks the view's own resources first, then the application's, and throws when neither
        /// has the key.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        private static IServiceProvider CreateServiceProvider(INameScope nameScope, object targetProperty, params object[] targetAndParents)
        {
            var serviceProvider = new XamlServiceProvider();
            var valueTarget = new SimpleValueTargetProvider(targetAndParents, targetProperty, nameScope);
            // One provider object answers both target and name-scope queries.
            serviceProvider.Add(typeof(IProvideValueTarget), valueTarget);
            serviceProvider.Add(typeof(IReferenceProvider), valueTarget);
            return serviceProvider;
        }

        /// <summary>
        /// The returned binding targets Label.FontSizeProperty, so callers use it only for font
        /// sizes.
        /// </summary>
        private static BindingBase CreateDynamicFontSize(double size, INameScope nameScope, params object[] targetAndParents)
        {
            var extension = new DynamicFontSizeExtension { Size = size };
            return ((IMarkupExtension<BindingBase>)extension)
                .ProvideValue(CreateServiceProvider(nameScope, Label.FontSizeProperty, targetAndParents));
        }
    }
}
