/*
 * Builds in code a sheet with a transparent tap strip above a white panel: a header, a size list
 * and sizing guide sharing one grid row, and a bottom bar. Bindings resolve against the page's
 * BindingContext, and IsSizingGuideOpen switches between the list with its bar and the guide.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Behaviors;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Converters;
using AlmeTix.Shared.Effects;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.SizeSelector
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SizeSelectorPage : ContentPage, ISizeSelectorPageListener
    {
        private BoxView OutsideTopArea;
        private Grid TopBarGrid;
        private StackLayout TopBarLayout;
        private ImageButton chevronButton;
        private Label guideButton;
        private CollectionView SizeOptionsCollectionView;
        private SizingGuideView SizeGuideControl;
        private Button AddToBagButton;

        public SizeSelectorPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Slides the page down out of sight.
        /// </summary>
        public async Task TranslatePageToAsync()
        {
            // Offsets the page vertically by its current Height over 300 milliseconds, leaving its
            // horizontal offset at 0.
            await this.TranslateTo(0, Height, 300);
        }

        /// <summary>
        /// Reads the application-wide dictionary, not the page's own Resources.
        /// </summary>
        private static object GetResource(string key) => Application.Current.Resources[key];

        /// <summary>
        /// Runs the extension directly with a null service provider, so each text is translated
        /// once when the page is built rather than bound.
        /// </summary>
        private static string Translate(string text) =>
            ((IMarkupExtension<string>)new TranslateExtension { Text = text }).ProvideValue(null);

        private void InitializeComponent()
        {
            StyleId = "page";
            AutomationId = "SizeSelector";

            Resources.Add("HasTextToColumnWidthConverter", new IsEmptyToGridLengthConverter { TrueValue = "0", FalseValue = "60" });
            Resources.Add("IsSelectedToStyleConverter", new BoolToObjectConverter
            {
                TrueValue = GetResource("CustomSizeSelectorStatusLabelSelectedStyle"),
                FalseValue = GetResource("CustomSizeSelectorStatusLabelStyle")
            });
            Resources.Add("IsSelectedToSizeStyleConverter", new BoolToObjectConverter
            {
                TrueValue = GetResource("CustomSizeSelectorSizeLabelSelectedStyle"),
                FalseValue = GetResource("CustomSizeSelectorSizeLabelStyle")
            });
            Resources.Add("ChangeTextColorWhenIsEnabledConverter", new BoolToObjectConverter
            {
                TrueValue = GetResource("DefaultTextColor"),
                FalseValue = GetResource("UnavailableTextColor")
            });

            var rootGrid = new Grid { BackgroundColor = Color.Transparent, RowSpacing = 0 };
            rootGrid.RowDefinitions.Add(new RowDefinition
            {
                Height = Device.RuntimePlatform == Device.iOS
                    ? new GridLength(2)
                    : Device.RuntimePlatform == Device.Android ? GridLength.Auto : default(GridLength)
            });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            OutsideTopArea = new BoxView
            {
                StyleId = "OutsideTopArea",
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(0),
                MinimumHeightRequest = 0,
                MinimumWidthRequest = 0
            };
            Grid.SetRow(OutsideTopArea, 0);
            var outsideTap = new TapGestureRecognizer();
            outsideTap.SetBinding(TapGestureRecognizer.CommandProperty, "ClosePopupCommand");
            OutsideTopArea.GestureRecognizers.Add(outsideTap);
            rootGrid.Children.Add(OutsideTopArea);

            var contentGrid = new Grid { BackgroundColor = Color.White, RowSpacing = 0 };
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(contentGrid, 1);

            TopBarGrid = new Grid
            {
                StyleId = "TopBarGrid",
                BackgroundColor = (Color)GetResource("BackgroundDefaultColor"),
                ColumnSpacing = 0
            };
            TopBarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            TopBarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            TopBarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            TopBarGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(TopBarGrid, 0);

            TopBarLayout = new StackLayout
            {
                StyleId = "TopBarLayout",
                HorizontalOptions = LayoutOptions.Start,
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 8, 0, 3)
            };
            Grid.SetColumn(TopBarLayout, 0);
            var topBarFade = new FadeOnBoolChangedBehavior();
            topBarFade.SetBinding(FadeOnBoolChangedBehavior.OptionalVisibilityProperty, new Binding("BindingContext.IsSizingGuideOpen", BindingMode.TwoWay, source: this));
            topBarFade.SetBinding(FadeOnBoolChangedBehavior.ShouldFadeProperty, new Binding("BindingContext.ShouldChangeGuideVisibility", BindingMode.TwoWay, source: this));
            TopBarLayout.Behaviors.Add(topBarFade);

            var headerLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, HeightRequest = 44 };

            chevronButton = new ImageButton
            {
                StyleId = "chevronButton",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "chevron_down"
            };
            AutomationProperties.SetIsInAccessibleTree(chevronButton, true);
            AutomationProperties.SetName(chevronButton, Translate("Back"));
            chevronButton.SetBinding(ImageButton.CommandProperty, "ChevronClickedCommand");
            chevronButton.SetBinding(VisualElement.IsVisibleProperty, "IsSizingGuideOpen");
            var leftToRightTrigger = new DataTrigger(typeof(ImageButton)) { Binding = new Binding("FlowDirection", source: this), Value = "LeftToRight" };
            leftToRightTrigger.Setters.Add(new Setter { Property = VisualElement.RotationProperty, Value = 90d });
            chevronButton.Triggers.Add(leftToRightTrigger);
            var rightToLeftTrigger = new DataTrigger(typeof(ImageButton)) { Binding = new Binding("FlowDirection", source: this), Value = "RightToLeft" };
            rightToLeftTrigger.Setters.Add(new Setter { Property = VisualElement.RotationProperty, Value = -90d });
            chevronButton.Triggers.Add(rightToLeftTrigger);
            headerLayout.Children.Add(chevronButton);

            var titleLabel = new Label
            {
                AutomationId = "SizeSelectorTitleLabel",
                Padding = new Thickness(0),
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)GetResource("CustomSizeSelectorTitleLabelStyle")
            };
            titleLabel.SetBinding(Label.TextProperty, "MainHeaderText");
            AutomationProperties.SetIsInAccessibleTree(titleLabel, true);
            var chevronVisibleTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("IsVisible", source: chevronButton), Value = "true" };
            chevronVisibleTrigger.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0) });
            titleLabel.Triggers.Add(chevronVisibleTrigger);
            var chevronHiddenTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("IsVisible", source: chevronButton), Value = "false" };
            chevronHiddenTrigger.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(16, 0, 16, 0) });
            titleLabel.Triggers.Add(chevronHiddenTrigger);
            headerLayout.Children.Add(titleLabel);
            TopBarLayout.Children.Add(headerLayout);

            guideButton = new Label
            {
                StyleId = "guideButton",
                AutomationId = "SizeGuideButton",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                MinimumHeightRequest = 20,
                Margin = new Thickness(16, 0),
                HeightRequest = 32,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Start,
                Style = (Style)GetResource("CustomSizeSelectorSizeGuideLabelStyle")
            };
            AutomationProperties.SetIsInAccessibleTree(guideButton, true);
            guideButton.SetBinding(Label.TextProperty, "GuideButtonText");
            guideButton.SetValue(Accessibility.IsAccessibilityButtonProperty, true);
            guideButton.SetBinding(VisualElement.IsVisibleProperty, "ShowSizingGuideLink");
            var guideTap = new TapGestureRecognizer();
            guideTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowViewSizeGuideCommand");
            guideButton.GestureRecognizers.Add(guideTap);
            var disabledState = new VisualState { Name = "Disabled" };
            disabledState.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#9E9E9E") });
            var commonStates = new VisualStateGroup { Name = "CommonStates" };
            commonStates.States.Add(disabledState);
            VisualStateManager.GetVisualStateGroups(guideButton).Add(commonStates);
            TopBarLayout.Children.Add(guideButton);
            TopBarGrid.Children.Add(TopBarLayout);

            var headerDivider = new BoxView
            {
                BackgroundColor = (Color)GetResource("OtherDividerColor"),
                VerticalOptions = LayoutOptions.Fill,
                WidthRequest = 1,
                Style = (Style)GetResource("CustomSizeSelectorHeaderDividerStyle")
            };
            Grid.SetColumn(headerDivider, 1);
            TopBarGrid.Children.Add(headerDivider);

            var closeButton = new ImageButton
            {
                AutomationId = "CloseButton",
                BackgroundColor = Color.Transparent,
                HeightRequest = 44,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "ic_close",
                WidthRequest = 44
            };
            AutomationProperties.SetIsInAccessibleTree(closeButton, true);
            AutomationProperties.SetName(closeButton, Translate("Close"));
            closeButton.SetBinding(ImageButton.CommandProperty, "ClosePopupCommand");
            Grid.SetColumn(closeButton, 2);
            closeButton.SetValue(Accessibility.IsAccessibilityButtonProperty, true);
            TopBarGrid.Children.Add(closeButton);
            contentGrid.Children.Add(TopBarGrid);

            var topDivider = new BoxView { HeightRequest = 1, Color = (Color)GetResource("DividerColor") };
            Grid.SetRow(topDivider, 1);
            topDivider.SetBinding(VisualElement.IsVisibleProperty, "IsSizingGuideOpen");
            contentGrid.Children.Add(topDivider);

            SizeOptionsCollectionView = new CollectionView
            {
                StyleId = "SizeOptionsCollectionView",
                BackgroundColor = Color.White,
                ItemSizingStrategy = ItemSizingStrategy.MeasureAllItems,
                Margin = new Thickness(0),
                ItemsLayout = new GridItemsLayout(1, ItemsLayoutOrientation.Vertical),
                SelectionMode = SelectionMode.Single
            };
            Grid.SetRow(SizeOptionsCollectionView, 2);
            SizeOptionsCollectionView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSizingGuideOpen", converter: (IValueConverter)GetResource("ReverseBoolConverter")));
            SizeOptionsCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "SizeOptions");
            SizeOptionsCollectionView.SetBinding(SelectableItemsView.SelectionChangedCommandProperty, "SelectionChangedCommand");
            SizeOptionsCollectionView.SetBinding(SelectableItemsView.SelectedItemProperty, "SelectedSizeOption");
            var sizeOptionsFade = new FadeOnBoolChangedBehavior();
            sizeOptionsFade.SetBinding(FadeOnBoolChangedBehavior.ShouldFadeProperty, new Binding("BindingContext.ShouldChangeGuideVisibility", BindingMode.TwoWay, source: this));
            SizeOptionsCollectionView.Behaviors.Add(sizeOptionsFade);
            SizeOptionsCollectionView.Header = new BoxView { Color = (Color)GetResource("OtherDividerColor"), HeightRequest = 1 };
            SizeOptionsCollectionView.ItemTemplate = new DataTemplate(CreateSizeOptionTemplate);
            contentGrid.Children.Add(SizeOptionsCollectionView);

            SizeGuideControl = new SizingGuideView { StyleId = "SizeGuideControl" };
            SizeGuideControl.SetBinding(SizingGuideView.ItemNumberProperty, "ItemNumber");
            Grid.SetRow(SizeGuideControl, 2);
            SizeGuideControl.SetBinding(SizingGuideView.SizingGuideVisibilityProperty, "SizingGuideVisibility");
            SizeGuideControl.SetBinding(VisualElement.IsVisibleProperty, "IsSizingGuideOpen");
            var sizeGuideFade = new FadeOnBoolChangedBehavior();
            sizeGuideFade.SetBinding(FadeOnBoolChangedBehavior.ShouldFadeProperty, new Binding("BindingContext.ShouldChangeGuideVisibility", BindingMode.TwoWay, source: this));
            SizeGuideControl.Behaviors.Add(sizeGuideFade);
            contentGrid.Children.Add(SizeGuideControl);

            var bottomBar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = (Color)GetResource("BackgroundDefaultColor"),
                Spacing = 16,
                Padding = Device.RuntimePlatform == Device.iOS
                    ? new Thickness(16, 20, 16, 34)
                    : Device.RuntimePlatform == Device.Android ? new Thickness(16, 20, 16, 20) : default(Thickness),
                VerticalOptions = LayoutOptions.Center
            };
            bottomBar.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSizingGuideOpen", converter: (IValueConverter)GetResource("ReverseBoolConverter")));
            Grid.SetRow(bottomBar, 3);
            var bottomBarFade = new FadeOnBoolChangedBehavior();
            bottomBarFade.SetBinding(FadeOnBoolChangedBehavior.ShouldFadeProperty, new Binding("BindingContext.ShouldChangeGuideVisibility", BindingMode.TwoWay, source: this));
            bottomBar.Behaviors.Add(bottomBarFade);

            var wishListButton = new ImageButton
            {
                AutomationId = "WishListButton",
                BackgroundColor = Color.Transparent,
                WidthRequest = 44,
                Source = "pdp_fav_icon"
            };
            AutomationProperties.SetIsInAccessibleTree(wishListButton, true);
            AutomationProperties.SetName(wishListButton, Translate("Add to favourites"));
            wishListButton.SetBinding(VisualElement.IsVisibleProperty, "CanWishListItem");
            wishListButton.SetBinding(ImageButton.CommandProperty, "ToggleWishListCommand");
            var inWishListTrigger = new DataTrigger(typeof(ImageButton)) { Binding = new Binding("IsInWishList"), Value = "True" };
            inWishListTrigger.Setters.Add(new Setter { Property = ImageButton.SourceProperty, Value = (ImageSource)"pdp_fav_icon_highlight" });
            inWishListTrigger.Setters.Add(new Setter { Property = AutomationProperties.NameProperty, Value = Translate("Remove from favourites") });
            wishListButton.Triggers.Add(inWishListTrigger);
            bottomBar.Children.Add(wishListButton);

            AddToBagButton = new Button
            {
                StyleId = "AddToBagButton",
                AutomationId = "AddToBagButton",
                Text = Translate("Add To Bag"),
                Style = (Style)GetResource("SizeSelectorPrimaryButtonStyle")
            };
            AddToBagButton.SetBinding(Button.CommandProperty, "AddToBagCommand");
            bottomBar.Children.Add(AddToBagButton);
            contentGrid.Children.Add(bottomBar);

            rootGrid.Children.Add(contentGrid);
            Content = rootGrid;
        }
    }
}
